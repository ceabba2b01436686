using Svelto.ServiceLayer;

internal interface jq : IServiceRequest, IAnswerOnComplete, IServiceRequest<TimedState>
{
}
