/*
 * Localised string lookup by key. It can replace a named value inside the looked-up string. It
 * also exposes a language dictionary and lets callers set and query the current language.
 */
using System.Collections.Generic;

public interface IStringTable
{
	Dictionary<string, string> languages { get; }

	string GetString(string stringKey);

	string GetReplaceString(string stringKey, string valueName, string replacementValue);

	void SetLanguage(string languageString);

	string currentLanguageString { get; }

	string GetLanguageKeyFromString(string languageString);
}
