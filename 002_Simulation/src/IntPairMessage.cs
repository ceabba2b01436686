/// <summary>
/// Packet with identifier 4 that carries two integers, each read and written through its own getter
/// and setter with no checks.
/// </summary>
internal sealed class IntPairMessage : PacketType
{
    int _firstValue;
    int _secondValue;

    public int GetFirstValue()
    {
        return _firstValue;
    }

    public void SetFirstValue(int value)
    {
        _firstValue = value;
    }

    public int GetSecondValue()
    {
        return _secondValue;
    }

    public void SetSecondValue(int value)
    {
        _secondValue = value;
    }

    public override byte GetPacketId()
    {
        return 4;
    }
}
