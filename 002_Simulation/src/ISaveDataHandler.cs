using SocialServiceLayer.Photon;

internal interface ISaveDataHandler : Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete<ItemListDeserializer>, Svelto.ServiceLayer.IServiceRequest<ItemFilterState>
{
}
