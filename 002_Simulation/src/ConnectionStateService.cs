internal sealed class ConnectionStateService
{
}
