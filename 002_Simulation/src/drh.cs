using Svelto.ServiceLayer;

internal interface drh : IServiceRequest
{
}
