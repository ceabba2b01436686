using ExitGames.Client.Photon;

internal sealed class EventBus : IEventBus
{
    public EventBus() : base(ConnectionProtocol.Tcp, true)
    {
    }
}
