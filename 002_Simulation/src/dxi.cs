using Svelto.ServiceLayer;

internal interface dxi : IServiceRequest
{
}
