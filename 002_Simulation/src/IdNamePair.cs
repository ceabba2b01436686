/// <summary>
/// Pairs an unsigned id with a name, both set once by the constructor.
/// </summary>
internal sealed class IdNamePair
{
    public uint Id;
    public string Name;
    
    public IdNamePair(uint id, string name)
    {
        Id = id;
        Name = name;
    }
}
