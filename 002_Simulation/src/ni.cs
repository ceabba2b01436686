internal interface ni
{
    void Connect(string host, int port, NetworkConfig config);

    void Disconnect();
}
