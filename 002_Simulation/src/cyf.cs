using Svelto.ServiceLayer;

internal interface cyf : IServiceRequest
{
}
