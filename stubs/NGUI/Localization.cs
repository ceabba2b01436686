// Stand-in for NGUI's Localization.
using System.Collections.Generic;

public static class Localization
{
    public delegate void OnLocalizeNotification();

    public static OnLocalizeNotification onLocalize;

    private static readonly Dictionary<string, Dictionary<string, string>> s_tables = new Dictionary<string, Dictionary<string, string>>();
    private static readonly Dictionary<string, string> s_overrides = new Dictionary<string, string>();
    private static string s_language = "English";

    public static string language
    {
        get { return s_language; }
        set
        {
            if (value == null || s_language == value)
            {
                return;
            }
            s_language = value;
            if (onLocalize != null)
            {
                onLocalize();
            }
        }
    }

    public static string[] knownLanguages
    {
        get
        {
            var names = new List<string>(s_tables.Keys);
            if (!names.Contains(s_language))
            {
                names.Insert(0, s_language);
            }
            return names.ToArray();
        }
    }

    public static void Set(string languageName, Dictionary<string, string> dictionary)
    {
        if (languageName == null)
        {
            return;
        }
        s_tables[languageName] = dictionary != null ? new Dictionary<string, string>(dictionary) : new Dictionary<string, string>();
        if (languageName == s_language && onLocalize != null)
        {
            onLocalize();
        }
    }

    public static void Set(string key, string value)
    {
        if (key == null)
        {
            return;
        }
        s_overrides[key] = value;
    }

    public static bool Exists(string key)
    {
        if (key == null)
        {
            return false;
        }
        Dictionary<string, string> table;
        return s_overrides.ContainsKey(key) || (s_tables.TryGetValue(s_language, out table) && table.ContainsKey(key));
    }

    public static string Get(string key)
    {
        if (key == null)
        {
            return null;
        }
        string value;
        if (s_overrides.TryGetValue(key, out value))
        {
            return value;
        }
        Dictionary<string, string> table;
        if (s_tables.TryGetValue(s_language, out table) && table.TryGetValue(key, out value))
        {
            return value;
        }
        return key;
    }
}
