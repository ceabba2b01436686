using Svelto.ServiceLayer;

internal interface ITextureCacheRequest : IServiceRequest
{
}
