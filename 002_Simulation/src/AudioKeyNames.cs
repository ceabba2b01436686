internal sealed class AudioKeyNames {
    // Initializes a new instance of the AudioKeyNames class.
    public AudioKeyNames() {
    }

    /// <summary>
    /// These initializers run in textual order the first time the type is used, so all seven
    /// lookups happen together before any key is read.
    /// </summary>
    public static string LookupKey1 = ObfuscatedStrings.GetString(1517091900);
    public static string LookupKey2 = ObfuscatedStrings.GetString(1517091873);
    public static string LookupKey3 = ObfuscatedStrings.GetString(1517091850);
    public static string LookupKey4 = ObfuscatedStrings.GetString(1517092844);
    public static string LookupKey5 = ObfuscatedStrings.GetString(1517092831);
    public static string LookupKey6 = ObfuscatedStrings.GetString(1517092805);
    public static string LookupKey7 = ObfuscatedStrings.GetString(1517092786);
}
