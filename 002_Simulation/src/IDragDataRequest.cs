using Svelto.ServiceLayer;

internal interface IDragDataRequest : IServiceRequest, IAnswerOnComplete<RobotDragData>
{
}
