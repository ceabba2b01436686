using Svelto.ServiceLayer;

internal interface ThumbnailServiceRequest : IServiceRequest, IServiceRequest<ThumbnailRequest>, IAnswerOnComplete<UnityEngine.Texture2D>
{
}
