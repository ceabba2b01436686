using Svelto.ServiceLayer;

internal interface RoundResultRequest : IServiceRequest, IAnswerOnComplete, IServiceRequest<bool>
{
}
