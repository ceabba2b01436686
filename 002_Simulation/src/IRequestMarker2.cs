using Svelto.ServiceLayer;

internal interface IRequestMarker2 : IServiceRequest, IAnswerOnComplete<StatusMessage>
{
}
