/// <summary>
/// Immutable record of a resource's name and path, with its PlayerRole, FeatureToggle and
/// ImageData, all set once by the constructor.
/// </summary>
internal struct ResourceEntry
{
    public readonly string name;
    public readonly string path;
    public readonly PlayerRole kind;
    public readonly FeatureToggle tag;
    public readonly ImageData owner;

    public ResourceEntry(string name, string path, PlayerRole kind, FeatureToggle tag, ImageData owner)
    {
        this.name = name;
        this.path = path;
        this.kind = kind;
        this.tag = tag;
        this.owner = owner;
    }
}
