using Svelto.ServiceLayer;

internal interface DevMessageRequest : IServiceRequest, IAnswerOnComplete<string>
{
}
