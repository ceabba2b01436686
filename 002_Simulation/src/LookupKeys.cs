/// <summary>
/// Holds eight strings, each resolved once by numeric id when the class is first used. The fields
/// are public and not readonly, so any code can reassign them.
/// </summary>
internal static class LookupKeys
{
	public static string LookupKey1 = ObfuscatedStrings.GetString(1517054762);

	public static string LookupKey2 = ObfuscatedStrings.GetString(1517054721);

	public static string LookupKey3 = ObfuscatedStrings.GetString(1517054683);

	public static string LookupKey4 = ObfuscatedStrings.GetString(1517054642);

	public static string LookupKey5 = ObfuscatedStrings.GetString(1517054594);

	public static string LookupKey6 = ObfuscatedStrings.GetString(1517054560);

	public static string LookupKey7 = ObfuscatedStrings.GetString(1517054540);

	public static string LookupKey8 = ObfuscatedStrings.GetString(1517054519);
}
