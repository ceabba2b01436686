internal sealed class cbf
{
    public readonly bool first;
    public readonly int count;
    public readonly bool second;

    public cbf(bool first, int count, bool second)
    {
        this.first = first;
        this.count = count;
        this.second = second;
    }
}
