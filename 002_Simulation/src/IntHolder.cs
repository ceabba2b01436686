/// <summary>
/// Wraps one int set in the constructor; default instances hold zero.
/// </summary>
struct IntHolder
{
    int _value;

    public IntHolder(int value)
    {
        _value = value;
    }

    public int GetValue()
    {
        return _value;
    }
}
