/// <summary>
/// Mutable holder for two uint values, with no behaviour of its own.
/// </summary>
internal sealed class UintPair
{
    public uint First;
    public uint Second;
}
