/// <summary>
/// Maps each of the five cps values 0 to 4 to a primary and a secondary display string. Both tables
/// are filled once in the static constructor from string ids resolved there.
/// </summary>
internal static class RocketLauncherStrings
{
    private static readonly System.Collections.Generic.Dictionary<cps, string> primaryNames;

    private static readonly System.Collections.Generic.Dictionary<cps, string> secondaryNames;

    static RocketLauncherStrings()
    {
        System.Collections.Generic.Dictionary<cps, string> dictionary = new System.Collections.Generic.Dictionary<cps, string>();
        dictionary.Add((cps)0, ObfuscatedStrings.GetString(1517086723));
        dictionary.Add((cps)1, ObfuscatedStrings.GetString(1517087730));
        dictionary.Add((cps)2, ObfuscatedStrings.GetString(1517087713));
        dictionary.Add((cps)3, ObfuscatedStrings.GetString(1517087696));
        dictionary.Add((cps)4, ObfuscatedStrings.GetString(1517087687));
        RocketLauncherStrings.primaryNames = dictionary;
        dictionary = new System.Collections.Generic.Dictionary<cps, string>();
        dictionary.Add((cps)0, ObfuscatedStrings.GetString(1517061586));
        dictionary.Add((cps)1, ObfuscatedStrings.GetString(1517087670));
        dictionary.Add((cps)2, ObfuscatedStrings.GetString(1517087662));
        dictionary.Add((cps)3, ObfuscatedStrings.GetString(1517061570));
        dictionary.Add((cps)4, ObfuscatedStrings.GetString(1517087654));
        RocketLauncherStrings.secondaryNames = dictionary;
    }

    /// <summary>
    /// Both getters index the dictionary directly, so a cps value outside 0 to 4 throws
    /// KeyNotFoundException instead of returning null.
    /// </summary>
    public static string GetPrimaryName(cps size)
    {
        return RocketLauncherStrings.primaryNames[size];
    }

    public static string GetSecondaryName(cps size)
    {
        return RocketLauncherStrings.secondaryNames[size];
    }
}
