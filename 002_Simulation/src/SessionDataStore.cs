internal sealed class SessionDataStore : SessionData
{
}
