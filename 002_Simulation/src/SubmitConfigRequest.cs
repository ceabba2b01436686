using Svelto.ServiceLayer;

internal interface SubmitConfigRequest : IServiceRequest, IServiceRequest<EmptyPlaceholder>, IAnswerOnComplete
{
}
