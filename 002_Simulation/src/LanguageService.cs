/// <summary>
/// Reads the current language and the language table from the StringTable singleton. SetLanguage
/// maps the given string to a key, and only when that key differs from Localization.language does
/// it store the key and pass a looked-up name to FabricManager.
/// </summary>
internal sealed class LanguageService
{
    public LanguageService()
    {
    }

    internal string GetCurrentLanguage()
    {
        return StringTableBase<StringTable>.Instance.currentLanguageString;
    }

    internal System.Collections.Generic.Dictionary<string, string> GetLanguages()
    {
        return StringTableBase<StringTable>.Instance.languages;
    }

    internal void SetLanguage(string language)
    {
        var text = StringTableBase<StringTable>.Instance.GetLanguageKeyFromString(language);
        if (Localization.language != text)
        {
            Localization.language = text;
            var text2 = StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517089566));
            Fabric.FabricManager.Instance.SetLanguageByName(text2);
        }
    }
}
