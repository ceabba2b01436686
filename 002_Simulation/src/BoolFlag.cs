/// <summary>
/// Mutable boolean wrapper, false unless set, shareable by reference.
/// </summary>
internal sealed class BoolFlag
{
    public bool Enabled;

    public BoolFlag(bool p) { Enabled = p; }

    public BoolFlag() { Enabled = false; }
}
