using Svelto.ServiceLayer;

internal interface ThumbnailStoreCommand : IServiceRequest, IServiceRequest<ThumbnailData>
{
}
