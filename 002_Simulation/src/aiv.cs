using Svelto.ServiceLayer;

internal interface aiv : IServiceRequest
{
}
