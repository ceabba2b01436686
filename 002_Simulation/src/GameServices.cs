/// <summary>
/// Lazily created singleton wrapping one ServiceRegistry as its event bus. GetInstance builds it on
/// the first call. Register adds listeners to the bus, Start calls the bus's agcn, GetRoot exposes
/// it as read-only, and Shutdown clears it.
/// </summary>
internal sealed class GameServices
{
    static GameServices _instance;
    readonly IEventBus _bus;

    GameServices()
    {
        _bus = new ServiceRegistry();
    }

    static GameServices()
    {
    }

    public static GameServices GetInstance()
    {
        if (_instance == null)
        {
            _instance = new GameServices();
        }

        return _instance;
    }

    public void Start()
    {
        _bus.agcn();
    }

    public void Register(BusMessage message)
    {
        _bus.AddListener(message);
    }

    public IReadOnlyBus GetRoot()
    {
        return _bus;
    }

    internal static void Shutdown()
    {
        GetInstance()._bus.Clear();
    }
}
