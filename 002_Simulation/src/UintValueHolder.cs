internal sealed class UintValueHolder
{
    private readonly uint _value;

    public UintValueHolder(uint value)
    {
        _value = value;
    }

    public uint GetValue()
    {
        return _value;
    }
}
