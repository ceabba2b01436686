using ExitGames.Client.Photon;

internal sealed class LobbyConnection : IEventBus
{
    public LobbyConnection() : base(ConnectionProtocol.Tcp, true)
    {
    }
}
