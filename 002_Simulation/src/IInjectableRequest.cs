using Svelto.ServiceLayer;

internal interface IInjectableRequest : IServiceRequest
{
}
