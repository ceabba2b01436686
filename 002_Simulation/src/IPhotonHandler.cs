internal interface IPhotonHandler : IEventListener, IEventHandler<string, LobbyPlayer.PlayerReadyState>
{
}
