using Svelto.ServiceLayer;

internal interface TargetFlagsRequest : IServiceRequest, IAnswerOnComplete<TargetFlags>
{
}
