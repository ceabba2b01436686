// Stand-in for EasyAntiCheat's connection state.
namespace EasyAntiCheat.Client
{
    public sealed class Connection
    {
        internal Connection()
        {
            Status = ConnectionStatus.NotAvailable;
            StatusMessage = string.Empty;
        }

        public ConnectionStatus Status { get; internal set; }

        public string StatusMessage { get; internal set; }
    }
}
