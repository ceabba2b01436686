using Svelto.ServiceLayer;

internal interface ILogoutRequest : IServiceRequest, IServiceRequest<string>
{
}
