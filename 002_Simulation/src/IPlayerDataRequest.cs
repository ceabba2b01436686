using LobbyServiceLayer.Photon;
using Svelto.ServiceLayer;

internal interface IPlayerDataRequest : IServiceRequest
{
}
