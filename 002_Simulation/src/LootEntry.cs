/// <summary>
/// Groups a cache path, StatsData source, retry count and online-version flag.
/// </summary>
internal struct LootEntry
{
    public string cachePath;
    public StatsData Source;
    public int retries;
    public bool forceOnlineVersion;
}
