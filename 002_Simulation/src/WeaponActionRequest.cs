internal sealed class WeaponActionRequest
{
    public readonly string host;
    public readonly int port;
    public readonly NetworkConfig config;

    public WeaponActionRequest(string host, int port, NetworkConfig config)
    {
        this.host = host;
        this.port = port;
        this.config = config;
    }
}
