sealed class ChatEventProvider : IHandlerProvider, CaptureEventBroker
{
    public ChatEventProvider(ChatEventRouter router)
    {
        m_router = router;
    }

    public BrawlModel CreateClient()
    {
        return new ChatEventDispatcher(m_router);
    }

    readonly ChatEventRouter m_router;
}
