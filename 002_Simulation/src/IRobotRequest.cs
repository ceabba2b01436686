using Svelto.ServiceLayer;

internal interface IRobotRequest : IServiceRequest, IServiceRequest<RobotDataRequest>, IAnswerOnComplete<RobotDataResponse>
{
}
