/// <summary>
/// Creates a new SocialEventsBootstrap from the listener given at construction each time
/// CreateState is called.
/// </summary>
sealed class StateProvider : IHandlerProvider, ClanQueryService
{
    public StateProvider(SocialEventListener listener)
    {
        m_listener = listener;
    }

    public BrawlModel CreateState()
    {
        return new SocialEventsBootstrap(m_listener);
    }

    readonly SocialEventListener m_listener;
}
