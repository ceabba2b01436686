/*
 * Lazily built singleton that maps a key through KeyPairTable to a localization key, then resolves
 * that key in the string table.
 */
using System.Collections.Generic;

sealed class LocalizedStringLookup
{
    static LocalizedStringLookup _instance;

    Dictionary<string, string> _lookup;

    public LocalizedStringLookup()
    {
    }

    public static LocalizedStringLookup GetInstance()
    {
        if (_instance == null)
            CreateInstance();
        return _instance;
    }

    public string Translate(string key)
    {
        string localizationKey = string.Empty;
        // A missing key leaves localizationKey null, so Translate returns null rather than a table
        // string.
        _lookup.TryGetValue(key, out localizationKey);

        if(localizationKey!=null)
            return StringTableBase<StringTable>.Instance.GetString(localizationKey);
        return localizationKey;
    }

    static void CreateInstance()
    {
        _instance = new LocalizedStringLookup();
        _instance._lookup = KeyPairTable.GetKeyPairs();
    }
}
