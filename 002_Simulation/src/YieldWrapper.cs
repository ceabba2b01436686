internal sealed class YieldWrapper
{
    public YieldWrapper(object instruction)
    {
        aiyn = instruction;
    }

    public readonly object aiyn;
}
