using Svelto.ServiceLayer;

internal interface ILogoutRequest : IServiceRequest, IAnswerOnComplete, IServiceRequest<string>
{
}
