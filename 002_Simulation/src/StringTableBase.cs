using System.Collections.Generic;

public class StringTableBase<T> : IStringTable where T : StringTableBase<T>, new()
{
	private static T _instance;

	private readonly Dictionary<string, string> _languages = new Dictionary<string, string>();

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new T();
			}
			return _instance;
		}
	}

	public Dictionary<string, string> languages
	{
		get
		{
			foreach (string language in Localization.knownLanguages)
			{
				if (!_languages.ContainsKey(language))
				{
					_languages[language] = Localization.Get(language);
				}
			}
			return _languages;
		}
	}

	public string currentLanguageString
	{
		get
		{
			return languages[Localization.language];
		}
	}

	public string GetString(string stringKey)
	{
		return Localization.Get(stringKey);
	}

	public string GetReplaceString(string stringKey, string valueName, string replacementValue)
	{
		return GetString(stringKey).Replace(valueName, replacementValue);
	}

	public string GetMouseJoystickString(string elementName)
	{
		string text = Localization.Get(elementName);
		return string.IsNullOrEmpty(text) ? elementName : text;
	}

	public void SetLanguage(string languageString)
	{
		Localization.language = GetLanguageKeyFromString(languageString);
	}

	public string GetLanguageKeyFromString(string languageString)
	{
		foreach (KeyValuePair<string, string> language in languages)
		{
			if (language.Value == languageString)
			{
				return language.Key;
			}
		}
		return languageString;
	}
}
