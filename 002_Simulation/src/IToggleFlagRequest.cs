using Svelto.ServiceLayer;

internal interface IToggleFlagRequest : IServiceRequest, IAnswerOnComplete, IServiceRequest<bool>
{
}
