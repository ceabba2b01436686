using Svelto.ServiceLayer;

internal interface ISessionRefreshRequest : IServiceRequest, IAnswerOnComplete
{
}
