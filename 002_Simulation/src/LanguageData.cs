/// <summary>
/// Pairs a language string key with a sprite name, storing both unchanged.
/// </summary>
public class LanguageData
{
	public LanguageData(string strKey, string sprite)
	{
		this.languageStrKey = strKey;
		this.spriteName = sprite;
	}

	public string languageStrKey;

	public string spriteName;
}
