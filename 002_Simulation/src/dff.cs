using Svelto.ServiceLayer;

internal interface dff : IServiceRequest
{
}
