/*
 * Holds master, music and effects volume levels. It loads them from Unity PlayerPrefs once
 * dependencies are injected and writes them back only when SaveVolumes is called. Every setter
 * updates its field and then calls one combined delegate with all three current levels, so
 * listeners always get the full set. Listeners are added and removed by combining delegates onto a
 * shared no-op, so the delegate is never null and the setters need no null check.
 */
using System;
using Simulation.Hardware.Weapons;
using Svelto.ECS;

internal sealed class AudioVolumeSettings : IInjectionListener
{
	public AudioVolumeSettings()
	{
		// The no-op delegate is created once and then shared through the static field, so every
		// instance starts with a non-null delegate to combine onto.
		if (_noOpListener == null)
		{
			_noOpListener = NoOp;
		}
		_onVolumeChanged = _noOpListener;
	}

    /// <summary>
    /// Synchronized locks on the instance, so concurrent add and remove calls cannot overwrite each
    /// other's combine result.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddVolumeListener(Action<float, float, float> listener)
	{
		_onVolumeChanged = (Action<float, float, float>)Delegate.Combine(_onVolumeChanged, listener);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveVolumeListener(Action<float, float, float> listener)
	{
		_onVolumeChanged = (Action<float, float, float>)Delegate.Remove(_onVolumeChanged, listener);
    }

	/// <summary>
	/// Each of the three keys is read only if it is present, and any key found marks that saved
	/// values exist. A missing master or music key leaves that level at its default of zero, while
	/// a missing effects key sets effects to 1.
	/// </summary>
	void IInjectionListener.OnDependenciesInjected()
	{
		if (UnityEngine.PlayerPrefs.HasKey(ObfuscatedStrings.GetString(1517029905)))
		{
            _hasSavedValues = true;
            _masterVolume = UnityEngine.PlayerPrefs.GetFloat(ObfuscatedStrings.GetString(1517029905));
		}
		if (UnityEngine.PlayerPrefs.HasKey(ObfuscatedStrings.GetString(1517029891)))
		{
            _hasSavedValues = true;
            _musicVolume = UnityEngine.PlayerPrefs.GetFloat(ObfuscatedStrings.GetString(1517029891));
		}
		if (UnityEngine.PlayerPrefs.HasKey(ObfuscatedStrings.GetString(1517030899)))
		{
            _hasSavedValues = true;
            _effectsVolume = UnityEngine.PlayerPrefs.GetFloat(ObfuscatedStrings.GetString(1517030899));
		}
		else
		{
			_effectsVolume = 1f;
		}
	}

    public void SetVolumes(float master, float music, float effects)
	{
		_masterVolume = master;
		_musicVolume = music;
		_effectsVolume = effects;
		_onVolumeChanged(_masterVolume, _musicVolume, effects);
    }

    public void SetMasterVolume(float volume)
	{
		_masterVolume = volume;
		_onVolumeChanged(_masterVolume, _musicVolume, _effectsVolume);
    }

    public void SetMusicVolume(float volume)
	{
		_musicVolume = volume;
		_onVolumeChanged(_masterVolume, _musicVolume, _effectsVolume);
    }

    public void SetEffectsVolume(float volume)
	{
		_effectsVolume = volume;
		_onVolumeChanged(_masterVolume, _musicVolume, _effectsVolume);
    }

    public bool HasSavedValues()
    {
        return _hasSavedValues;
    }

    public float GetMasterVolume()
    {
        return _masterVolume;
    }

    public float GetMusicVolume()
    {
        return _musicVolume;
    }

    public float GetEffectsVolume()
    {
        return _effectsVolume;
    }

    /// <summary>
    /// PlayerPrefs.Save writes all three values to disk together.
    /// </summary>
    public void SaveVolumes()
    {
        UnityEngine.PlayerPrefs.SetFloat(ObfuscatedStrings.GetString(1517029905), _masterVolume);
        UnityEngine.PlayerPrefs.SetFloat(ObfuscatedStrings.GetString(1517029891), _musicVolume);
        UnityEngine.PlayerPrefs.SetFloat(ObfuscatedStrings.GetString(1517030899), _effectsVolume);
        UnityEngine.PlayerPrefs.Save();
    }

    private static void NoOp(float master, float music, float effects)
	{
	}

    private static Action<float, float, float> _noOpListener;

	private float _masterVolume;

	private float _musicVolume;

	private float _effectsVolume;

	private bool _hasSavedValues;

	private Action<float, float, float> _onVolumeChanged;
}
