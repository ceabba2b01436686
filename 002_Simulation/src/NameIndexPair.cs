/// <summary>
/// Immutable pair of a name and an integer index, both set once in the constructor.
/// </summary>
sealed class NameIndexPair
{
    public readonly string Name;
    public readonly int Index;

    public NameIndexPair(string name, int index)
    {
        this.Name = name;
        this.Index = index;
    }
}
