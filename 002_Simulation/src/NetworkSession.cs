internal sealed class NetworkSession
{
    private static NetworkSession _instance;

    private readonly LobbyConnection _connection;

    private SquadRoster _room;

    private NetworkSession()
    {
        _connection = new LobbyConnection();
    }

    public static NetworkSession GetInstance()
    {
        if (_instance == null)
        {
            _instance = new NetworkSession();
        }

        return _instance;
    }

    public void pkc(BusMessage message)
    {
        _connection.AddListener(message);
    }

    public void pkf()
    {
        _connection.Clear();
    }

    public void SetRoom(SquadRoster room)
    {
        _room = room;
    }

    public IEventBus GetEventDispatcher()
    {
        return _connection;
    }

    internal static void Reset()
    {
        GetInstance()._room = null;
        GetInstance()._connection.Clear();
    }
}
