/// <summary>
/// Integer span with a crate category at each end; Length returns End minus Start.
/// </summary>
internal struct CrateRange
{
    public int Start;

    public int End;

    public Loot.CrateCategory StartCategory;

    public Loot.CrateCategory EndCategory;

    public int Length()
    {
        return this.End - this.Start;
    }
}
