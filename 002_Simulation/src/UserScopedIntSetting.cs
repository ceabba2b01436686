/*
 * Caches one int persisted in PlayerPrefs under a fixed prefix plus the current username. Load and
 * Save move it between PlayerPrefs and the cache.
 */
using UnityEngine;

internal sealed class UserScopedIntSetting
{
	private int xmm;

	public void Load()
	{
	    // GetInt returns 0 when the key has not been saved yet.
	    xmm = PlayerPrefs.GetInt(getPersistenceKey());
	}

	public int GetValue()
	{
		return xmm;
	}

	public void SetValue(int value)
	{
	    xmm = value;
	}

    private string getPersistenceKey()
    {
        // The key includes the current username, so each user keeps a separate value.
        string username = Authentication.User.Instance().Username;
        return ObfuscatedStrings.GetString(1517084928) + username;
    }

    public void Save()
    {
        PlayerPrefs.SetInt(getPersistenceKey(), xmm);
    }
}
