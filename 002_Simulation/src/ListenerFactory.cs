internal sealed class ListenerFactory : IHandlerProvider, IListenerFactory
{
    private readonly LobbyEventListener lobbyListener;

    public ListenerFactory(LobbyEventListener listener)
    {
        lobbyListener = listener;
    }

    public BrawlModel Create()
    {
        return new LobbyEventDispatcher(lobbyListener);
    }
}
