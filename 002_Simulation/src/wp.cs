internal interface wp : IEventListener, IEventHandler<LobbyServiceLayer.Host, NetworkConfig>
{
}
