using Svelto.ServiceLayer;

internal interface ShopThumbnailRequest : IServiceRequest, Svelto.ServiceLayer.IServiceRequest<string>, Svelto.ServiceLayer.IAnswerOnComplete<UnityEngine.Texture2D>
{
}
