internal sealed class NetworkConnection
{
}
