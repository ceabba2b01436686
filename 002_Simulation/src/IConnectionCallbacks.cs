internal interface IConnectionCallbacks
{
    void OnConnected();

    void OnDisconnected();

    void ShortJitter() { OnConnected(); }

    void LongJitter() { OnDisconnected(); }
}
