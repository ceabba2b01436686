/// <summary>
/// Single instance that is created lazily, with no locking, on the first GetInstance call. It holds
/// one EventBus and a boolean flag. Publish passes each message to the bus's AddListener, GetBus
/// returns the bus as IReadOnlyBus, and ResetAll clears it.
/// </summary>
internal sealed class ServiceHub
{
    private static ServiceHub instance;

    private readonly IEventBus eventBus;

    private bool flag;

    private ServiceHub()
    {
        eventBus = new EventBus();
    }

    public static ServiceHub GetInstance()
    {
        if (instance == null)
        {
            instance = new ServiceHub();
        }

        return instance;
    }

    public bool GetFlag()
    {
        return flag;
    }

    public void SetFlag(bool value)
    {
        flag = value;
    }

    public void Publish(BusMessage message)
    {
        eventBus.AddListener(message);
    }

    public IReadOnlyBus GetBus()
    {
        return eventBus;
    }

    internal static void ResetAll()
    {
        GetInstance().eventBus.Clear();
    }
}
