using Svelto.ServiceLayer;

internal interface ccq : IServiceRequest, IAnswerOnComplete<TargetFlags>
{
}
