/// <summary>
/// Packet with id 3 that carries one pending name, stored and returned as given.
/// </summary>
sealed class StringOperationRequest : PacketType
{
    string _pendingName;

    public string GetPendingName()
    {
        return _pendingName;
    }

    public void SetPendingName(string name)
    {
        _pendingName = name;
    }

    public override byte GetPacketId()
    {
        return 3;
    }
}
