using Svelto.ServiceLayer;

internal interface kv : IServiceRequest
{
}
