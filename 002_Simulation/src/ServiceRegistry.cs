using ExitGames.Client.Photon;

internal sealed class ServiceRegistry : IEventBus
{
    public ServiceRegistry() : base(ConnectionProtocol.Tcp, true)
    {
    }
}
