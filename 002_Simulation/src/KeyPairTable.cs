/*
 * Fixed string-to-string lookup, built once in the static constructor from eight pairs fetched by
 * numeric id.
 */
using System.Collections.Generic;

internal static class KeyPairTable
{
    private static Dictionary<string, string> _keyPairs;

    static KeyPairTable()
    {
        // Add throws on a repeated key, so if two ids resolved to the same text the type
        // initializer would fail and every later use of the class would throw.
        Dictionary<string, string> keyPairs = new Dictionary<string, string>();
        keyPairs.Add(ObfuscatedStrings.GetString(1517150762), ObfuscatedStrings.GetString(1517150741));
        keyPairs.Add(ObfuscatedStrings.GetString(1517151743), ObfuscatedStrings.GetString(1517151713));
        keyPairs.Add(ObfuscatedStrings.GetString(1517151691), ObfuscatedStrings.GetString(1517151671));
        keyPairs.Add(ObfuscatedStrings.GetString(1517151653), ObfuscatedStrings.GetString(1517151630));
        keyPairs.Add(ObfuscatedStrings.GetString(1517151601), ObfuscatedStrings.GetString(1517151581));
        keyPairs.Add(ObfuscatedStrings.GetString(1517151567), ObfuscatedStrings.GetString(1517151536));
        keyPairs.Add(ObfuscatedStrings.GetString(1517151505), ObfuscatedStrings.GetString(1517084821));
        keyPairs.Add(ObfuscatedStrings.GetString(1517151485), ObfuscatedStrings.GetString(1517151462));
        _keyPairs = keyPairs;
    }

    /// <summary>
    /// The mutable dictionary itself is returned, so a change made by one caller is seen by every
    /// caller.
    /// </summary>
    public static Dictionary<string, string> GetKeyPairs()
    {
        return _keyPairs;
    }
}
