/// <summary>
/// Struct pairing a uint value with a callback through plain getters and setters. Nothing here
/// invokes the callback, and each copy of the struct holds its own value and callback field.
/// </summary>
internal struct UintValueNotifier
{
    private uint activeID;

    private System.Action<uint> activeTargettingCallback;

    public uint GetValue()
    {
        return activeID;
    }

    public void SetValue(uint value)
    {
        activeID = value;
    }

    public System.Action<uint> GetCallback()
    {
        return activeTargettingCallback;
    }

    public void SetCallback(System.Action<uint> value)
    {
        activeTargettingCallback = value;
    }
}
