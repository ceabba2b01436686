using LobbyServiceLayer.Photon;
using Svelto.ServiceLayer;

internal interface PlayerLevelRequest : IServiceRequest, IAnswerOnComplete<uint[]>
{
}
