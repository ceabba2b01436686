using Svelto.ServiceLayer;

internal interface wu : IServiceRequest
{
}
