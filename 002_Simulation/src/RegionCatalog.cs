internal static class RegionCatalog
{
	private static SessionEntry mSessionEntry;

    private static readonly string[] mRegionNames = new string[]
    {
        ObfuscatedStrings.GetString(1517061594),
        ObfuscatedStrings.GetString(1517061586),
        ObfuscatedStrings.GetString(1517061578),
        ObfuscatedStrings.GetString(1517061570)
    };

    internal static int GetRegionIndex() {
        return mSessionEntry.Priority;
    }

    internal static string GetRegionName() {
        int v = GetRegionIndex();
        return mRegionNames[v];
    }

    internal static string GetRegionId() {
        return mSessionEntry.DisplayName;
    }

    internal static void SetRegion(SessionEntry entry) {
        mSessionEntry = entry;
    }
}
