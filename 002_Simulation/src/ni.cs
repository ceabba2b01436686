internal interface ni
{
    void Connect(string host, int port, NetworkConfig config);

    void __n5f3c341e9665dd2625fa6a3c();
}
