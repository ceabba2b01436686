internal interface ni
{
    void __n8bab67cb2c9ea05cb4b32715(string host, int port, NetworkConfig config);

    void __n5f3c341e9665dd2625fa6a3c();
}
