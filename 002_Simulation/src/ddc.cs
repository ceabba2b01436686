using Svelto.ServiceLayer;

internal interface ddc : IServiceRequest
{
}
