/// <summary>
/// A lazily created single instance that wraps one PhotonConnectionSettings used as a listener bus.
/// Register adds listeners, Publish dispatches an event to listeners of the given handler type,
/// GetBus exposes the bus through a read-only interface, and ResetBus clears the listeners while
/// keeping the same instance.
/// </summary>
sealed class GlobalEventHub
{
    private static GlobalEventHub _instance;

    private PhotonConnectionSettings _bus;

    private GlobalEventHub()
    {
        _bus = new PhotonConnectionSettings();
    }

    static GlobalEventHub()
    {
    }

    public static GlobalEventHub Instance()
    {
        if (_instance == null)
        {
            _instance = new GlobalEventHub();
        }

        return _instance;
    }

    public void Register(BusMessage listener)
    {
        _bus.AddListener(listener);
    }

    public IReadOnlyBus GetBus()
    {
        return _bus;
    }

    public void Publish<TEventListener, TEventData>(TEventData eventData) where TEventListener : IEventHandler3<TEventData>
    {
        _bus.Dispatch<TEventListener, TEventData>(eventData);
    }

    internal static void ResetBus()
    {
        Instance()._bus.Clear();
    }
}
