internal sealed class BusMessage
{
    private readonly NetworkTaskBase _request;

    public BusMessage(NetworkTaskBase request)
    {
        _request = request;
    }

    public NetworkTaskBase Request
    {
        get { return _request; }
    }
}
