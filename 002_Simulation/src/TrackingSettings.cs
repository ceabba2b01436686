/*
 * Holds tracking tuning values and four per-GameObject tables, three of floats and one of ints,
 * behind plain getters, setters and add and remove methods, and implements IComponent and
 * CooldownTimer. The getters hand out the live dictionaries, so changes a caller makes through
 * them are seen by every other holder of this object. No method checks values against each other.
 */
using System.Collections.Generic;
using Svelto.ES.Legacy;

internal sealed class TrackingSettings : IComponent, CooldownTimer
{
    private int _currentStackCount;

    private float _elapsedTime;

    /// <summary>
    /// Defaults: stack threshold 2, fade duration and hide delay both 10.
    /// </summary>
    private int _stackThreshold = 2;

    /// <summary>
    /// The only tuning value with no setter, so it stays 3 for the object's life.
    /// </summary>
    private int _maxStackCount = 3;

    private float _fadeDuration = 10f;
    
    private float _hideDelay = 10f;

    /// <summary>
    /// Keyed by GameObject reference; entries stay until removed through the matching Remove method
    /// or through the returned dictionary.
    /// </summary>
    private Dictionary<UnityEngine.GameObject, float> _fadeTimers = new Dictionary<UnityEngine.GameObject, float>();

    private Dictionary<UnityEngine.GameObject, int> _stackCounts = new Dictionary<UnityEngine.GameObject, int>();

    private Dictionary<UnityEngine.GameObject, float> _highlightTimers = new Dictionary<UnityEngine.GameObject, float>();

    private Dictionary<UnityEngine.GameObject, float> _expiryTimers = new Dictionary<UnityEngine.GameObject, float>();

    public TrackingSettings()
    {
    }

    public int GetStackThreshold()
    {
        return _stackThreshold;
    }

    public int GetMaxStackCount()
    {
        return _maxStackCount;
    }

    public int GetCurrentStackCount()
    {
        return _currentStackCount;
    }

    public float GetFadeDuration()
    {
        return _fadeDuration;
    }

    public float GetHideDelay()
    {
        return _hideDelay;
    }

    public float GetElapsedTime()
    {
        return _elapsedTime;
    }

    public Dictionary<UnityEngine.GameObject, float> GetFadeTimers()
    {
        return _fadeTimers;
    }

    public Dictionary<UnityEngine.GameObject, int> GetStackCounts()
    {
        return _stackCounts;
    }

    public Dictionary<UnityEngine.GameObject, float> GetHighlightTimers()
    {
        return _highlightTimers;
    }

    public Dictionary<UnityEngine.GameObject, float> GetExpiryTimers()
    {
        return _expiryTimers;
    }

    public void SetStackThreshold(int value)
    {
        _stackThreshold = value;
    }

    /// <summary>
    /// Stores the value unchecked; nothing keeps it at or below the maximum of 3.
    /// </summary>
    public void SetCurrentStackCount(int value)
    {
        _currentStackCount = value;
    }

    public void SetFadeDuration(float value)
    {
        _fadeDuration = value;
    }

    public void SetHideDelay(float value)
    {
        _hideDelay = value;
    }

    public void SetElapsedTime(float value)
    {
        _elapsedTime = value;
    }

    /// <summary>
    /// Removing a GameObject that has no entry does nothing.
    /// </summary>
    public void RemoveFadeTimer(UnityEngine.GameObject target)
    {
        _fadeTimers.Remove(target);
    }

    public void RemoveStackCount(UnityEngine.GameObject target)
    {
        _stackCounts.Remove(target);
    }

    public void RemoveHighlightTimer(UnityEngine.GameObject target)
    {
        _highlightTimers.Remove(target);
    }

    public void RemoveExpiryTimer(UnityEngine.GameObject target)
    {
        _expiryTimers.Remove(target);
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException when the object already has an entry, so a caller
    /// must remove it first, and ArgumentNullException for a null target.
    /// </summary>
    public void AddFadeTimer(UnityEngine.GameObject target, float time)
    {
        _fadeTimers.Add(target, time);
    }

    public void AddStackCount(UnityEngine.GameObject target, int count)
    {
        _stackCounts.Add(target, count);
    }

    public void AddHighlightTimer(UnityEngine.GameObject target, float time)
    {
        _highlightTimers.Add(target, time);
    }

    public void AddExpiryTimer(UnityEngine.GameObject target, float time)
    {
        _expiryTimers.Add(target, time);
    }
}
