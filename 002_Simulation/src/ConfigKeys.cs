/// <summary>
/// Two key strings, each fetched once by numeric id at type initialization.
/// </summary>
internal static class ConfigKeys
{
    public static string PrimaryLookupKey = ObfuscatedStrings.GetString(1517084586);
    public static string SecondaryLookupKey = ObfuscatedStrings.GetString(1517084575);
}
