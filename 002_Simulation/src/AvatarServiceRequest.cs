using Svelto.ServiceLayer;

internal interface AvatarServiceRequest : IServiceRequest, IAnswerOnComplete<FeatureToggle>
{
}
