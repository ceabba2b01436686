using Svelto.ServiceLayer;

internal interface VerifyConnectionRequest : IServiceRequest, IAnswerOnComplete<bool>
{
}
