/*
 * Turns network connection callbacks into NetworkEvent dispatches and logs each one with the
 * server address and port. SetServerAddress records the target and clears the connected flag, and
 * OnConnected sets it. OnDisconnected reads the flag to tell a session that was dropped from a
 * connection attempt that never succeeded.
 */
using Network.Events;

internal sealed class ConnectionEventHandler : IConnectionCallbacks
{
    private ConnectionDispatcher _dispatcher;
    private string _address;
    private int _port;
    /// <summary>
    /// True only after OnConnected since the last SetServerAddress; nothing else in this class
    /// clears it.
    /// </summary>
    private bool _connected;

    public ConnectionEventHandler(ConnectionDispatcher dispatcher)
    {
        _connected = false;
        _dispatcher = dispatcher;
    }

    public void SetServerAddress(string address, int port)
    {
        _connected = false;
        _address = address;
        _port = port;
    }

    public void OnConnected()
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517049346) + _address + ObfuscatedStrings.GetString(1517061721) + _port);
        _connected = true;
        _dispatcher.Dispatch(NetworkEvent.OnConnectedToServer);
    }

    public void OnFailedToConnect(string reason)
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517050339) + reason + ObfuscatedStrings.GetString(1517061721) + _address + ObfuscatedStrings.GetString(1517061721) + _port);
        _dispatcher.Dispatch(NetworkEvent.OnFailedToConnectToServer, new object[] { reason });
    }

    public void OnConnectionLost()
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517050291) + _address + ObfuscatedStrings.GetString(1517061721) + _port);
        _dispatcher.Dispatch(NetworkEvent.OnConnectionLost);
    }

    public void OnDisconnected()
    {
        // A disconnect with no earlier OnConnected is reported as a failed connection. Unlike
        // OnFailedToConnect, it passes no reason argument.
        if (_connected)
        {
            Utility.Console.Log(ObfuscatedStrings.GetString(1517050248) + _address + ObfuscatedStrings.GetString(1517061721) + _port);
            _dispatcher.Dispatch(NetworkEvent.OnDisconnectedFromServer);
        }
        else
        {
            Utility.Console.Log(ObfuscatedStrings.GetString(1517050213) + _address + ObfuscatedStrings.GetString(1517061721) + _port);
            _dispatcher.Dispatch(NetworkEvent.OnFailedToConnectToServer);
        }
    }
}
