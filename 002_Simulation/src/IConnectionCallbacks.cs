internal interface IConnectionCallbacks
{
    void OnConnected();

    void OnDisconnected();
}
