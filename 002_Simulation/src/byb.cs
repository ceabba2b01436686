using UnityEngine.Networking;

internal sealed class byb : ni
{
    private readonly ConnectionDispatcher _connectionDispatcher;
    private readonly NetworkEventDispatcher _eventDispatcher;
    private readonly ConnectionEventHandler _connectionEvents;
    private NetworkClient _client;
    private NetworkLatencyHandler _latencyHandler;

    public byb(ConnectionDispatcher connectionDispatcher, NetworkEventDispatcher eventDispatcher)
    {
        _connectionDispatcher = connectionDispatcher;
        _eventDispatcher = eventDispatcher;
        _connectionEvents = new ConnectionEventHandler(connectionDispatcher);
        _client = new NetworkClient();
        _latencyHandler = new NetworkLatencyHandler(_client, _connectionEvents);
    }

    public void Connect(string host, int port, NetworkConfig config)
    {
        _connectionEvents.SetServerAddress(host, port);
        _client.Connect(host, port);
    }

    public void Disconnect()
    {
        if (_client != null && _client.isConnected)
        {
            _client.Disconnect();
            _connectionEvents.OnDisconnected();
        }
    }
}
