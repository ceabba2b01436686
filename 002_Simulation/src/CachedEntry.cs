internal sealed class CachedEntry
{
    public readonly uint Version;

    public readonly string NameKey;

    public readonly string Description;

    public CachedEntry(uint version, string nameKey, string description)
    {
        Version = version;
        NameKey = nameKey;
        Description = description;
    }
}
