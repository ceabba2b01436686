using Svelto.ServiceLayer;

internal interface cym : IServiceRequest, IServiceRequest<FeatureToggle>, IAnswerOnComplete
{
}
