internal sealed class StartupTracker
{
}
