/// <summary>
/// Lazily created singleton that owns a ChatClient as its message bus. Messages are added through
/// it, read through the read-only view or the concrete ChatClient, and cleared by ClearCache.
/// </summary>
sealed class CacheHub
{
    static CacheHub _instance;
    readonly IEventBus _bus;

    CacheHub()
    {
        _bus = new ChatClient();
    }

    static CacheHub()
    {
    }

    public static CacheHub Instance()
    {
        if (_instance == null)
        {
            _instance = new CacheHub();
        }

        return _instance;
    }

    public void AddEntry(BusMessage message)
    {
        _bus.AddListener(message);
    }

    public ChatClient GetConcreteCache()
    {
        return _bus as ChatClient;
    }

    public IReadOnlyBus GetCache()
    {
        return _bus;
    }

    internal static void ClearCache()
    {
        // Goes through Instance(), so clearing creates the hub if it does not exist yet.
        Instance()._bus.Clear();
    }
}
