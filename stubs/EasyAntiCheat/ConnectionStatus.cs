// Stand-in for EasyAntiCheat's ConnectionStatus.
namespace EasyAntiCheat.Client
{
    public enum ConnectionStatus
    {
        NotAvailable,
        Resolving,
        Connecting,
        Connected,
        Disconnected
    }
}
