internal sealed class BoolFlag
{
    public bool Enabled;

    public bool blockedFront { get { return Enabled; } }

    public BoolFlag(bool p) { Enabled = p; }

    public BoolFlag() { Enabled = false; }
}
