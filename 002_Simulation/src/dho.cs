internal sealed class dho : PlayerNode5
{
    public Crew aizd { get { return Effects; } }
}
