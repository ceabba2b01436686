internal sealed class SessionMonitor
{
}
