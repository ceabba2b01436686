using Svelto.ServiceLayer;

internal interface bfo : IServiceRequest
{
}
