/*
 * Serializable per-locale font and texture records, plus a component that swaps a UI texture by
 * language. On Start it adds entries for every StringTable language and applies the texture for
 * the current language. It then reapplies the texture on each Localization.onLocalize event until
 * the object is destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
internal sealed class LocaleFont
{
	public string locale;

	public Font boldFontRef;

	public Font mediumFontRef;

	public Font lightFontRef;

	public Font notoBoldFontRef;

	public Font notoMediumFontRef;
}

[System.Serializable]
internal sealed class LocaleTexture
{
	public string locale;

	public UnityEngine.Texture texture;

	public LocaleTexture(string locale, UnityEngine.Texture texture)
	{
		this.locale = locale;
		this.texture = texture;
	}
}

[ExecuteInEditMode]
internal class LocalizeTexture : MonoBehaviour
{
	public UITexture texture;

	public List<LocaleTexture> localeTextures = new List<LocaleTexture>();

	private void Start()
	{
		var keys = new string[StringTable.Instance.languages.Keys.Count];
		StringTable.Instance.languages.Keys.CopyTo(keys, 0);

		foreach (var key in keys)
		{
			// A missing language gets a null-texture entry, so switching to it clears the texture
			// instead of logging a warning.
			if (!localeTextures.Any(localeTexture => localeTexture.locale == key))
			{
				this.localeTextures.Add(new LocaleTexture(key, null));
			}
		}

		UpdateTexture();

		Localization.onLocalize += this.UpdateTexture;
	}

	///<summary> 
	///Just to remove warning LogWarning Callback still registered on GameObject:
	///</summary>
	private void OnDestroy()
	{
		Localization.onLocalize -= this.UpdateTexture;
	}

	private void UpdateTexture()
	{
		// The first entry for the language wins, and later duplicates are ignored.
		var localeTexture = this.localeTextures.FirstOrDefault(candidate => candidate.locale == Localization.language);
		if (localeTexture != null)
		{
			this.texture.mainTexture = localeTexture.texture;
		}
		else
		{
			Utility.Console.LogWarning(Localization.language + ": No Texture For Name Found");
		}
	}
}
