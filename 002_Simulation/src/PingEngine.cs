/*
 * Engine that tracks map pings and a single CooldownTimer. A ping event records the ping's arrival
 * time and owner in the timer. Pings from the local player also count toward a stack cap, and
 * reaching the cap raises the hide-delay cooldown event. Each Tick first drops pings older than
 * the fade duration, freeing their stack slots, then rescales and recolors every MapPingComponent
 * by camera distance.
 */
using System;
using System.Collections.Generic;
using Simulation;
using Svelto.ES.Legacy;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

internal sealed class PingEngine : IEngine, IInjectionListener, ITickable, ITickableBase
{
    /// <summary>
    /// Only one timer is kept: a second CooldownTimer added replaces the first, and removing any
    /// CooldownTimer clears it.
    /// </summary>
    CooldownTimer _cooldownTimer;
    List<MapPingComponent> _mapPings = new List<MapPingComponent>();
    /// <summary>
    /// Reused buffer so expired pings are removed after the dictionary scan instead of during it.
    /// </summary>
    List<GameObject> _expiredPings = new List<GameObject>();

    void IInjectionListener.OnDependenciesInjected()
    {
        // _cooldownTimer is read when each ping arrives, not at registration, so a CooldownTimer
        // must have been added by then.
        pingEventSource.AddPingListener((GameObject ping, PingType pingType, int ownerId) =>
        {
            _cooldownTimer.AddHighlightTimer(ping, Time.time);
            _cooldownTimer.AddStackCount(ping, ownerId);
            if (ownerId == targetingService.GetLocalPlayerId())
            {
                // Only the local player's pings count toward the stack; with a max of 3, the third
                // live ping reaches the cap.
                _cooldownTimer.SetCurrentStackCount(_cooldownTimer.GetCurrentStackCount() + 1);
                if (_cooldownTimer.GetCurrentStackCount() >= _cooldownTimer.GetMaxStackCount())
                {
                    // At the cap, elapsed time jumps to the hide delay and listeners receive that
                    // delay. The count itself is reset to 0 at the start of the next Tick.
                    _cooldownTimer.SetElapsedTime(_cooldownTimer.GetHideDelay());
                    cooldownEventSource.Raise(_cooldownTimer.GetHideDelay());
                }
            }
        });
    }

    [Inject] private PingEventSource pingEventSource { get; set; }
    [Inject] private FloatEventSource cooldownEventSource { get; set; }
    [Inject] private GameObjectPool gameObjectPool { get; set; }
    [Inject] private TargetingService targetingService { get; set; }

    public Type[] AcceptedComponents()
    {
        return new Type[] { typeof(CooldownTimer), typeof(MapPingComponent) };
    }

    public void Add(IComponent component)
    {
        if (component is CooldownTimer)
        {
            _cooldownTimer = component as CooldownTimer;
        }
        else if (component is MapPingComponent)
        {
            _mapPings.Add(component as MapPingComponent);
        }
    }

    public void Remove(IComponent component)
    {
        if (component is CooldownTimer)
        {
            _cooldownTimer = null;
        }
        else if (component is MapPingComponent)
        {
            _mapPings.Remove(component as MapPingComponent);
        }
    }

    public void Tick(float delta)
    {
        RemoveExpiredPings();
        if (_mapPings.Count > 0)
        {
            // Iterates a copy so the loop is not broken if the ping list changes while pings are
            // updated.
            var mapPings = new List<MapPingComponent>(_mapPings);
            foreach (var mapPing in mapPings)
            {
                float cameraDistance = mapPing.GetCameraDistance();
                float scalingUpPercentage = mapPing.GetScalingUpPercentage();
                float decreasingColorPercentage = mapPing.GetDecresingColorPercentage();
                if (scalingUpPercentage > 0f)
                {
                    // Scale grows linearly with distance: percentage 0.1 at distance 20 gives 1 +
                    // 2 = 3 times the initial scale.
                    float scale = 1f + scalingUpPercentage * Mathf.Abs(cameraDistance);
                    mapPing.SetMapPingScale(mapPing.GetMapPingInitialScale() * scale);
                }
                if (decreasingColorPercentage > 0f)
                {
                    UpdatePingColor(cameraDistance, mapPing, decreasingColorPercentage);
                }
            }
        }
    }

    void RemoveExpiredPings()
    {
        // With no timer there are no recorded pings to expire.
        if (_cooldownTimer == null)
        {
            return;
        }
        if (_cooldownTimer.GetCurrentStackCount() >= _cooldownTimer.GetMaxStackCount())
        {
            _cooldownTimer.SetCurrentStackCount(0);
        }
        Dictionary<GameObject, float> pingTimes = _cooldownTimer.GetHighlightTimers();
        Dictionary<GameObject, int> pingOwners = _cooldownTimer.GetStackCounts();
        if (pingTimes.Count > 0)
        {
            float now = Time.time;
            foreach (KeyValuePair<GameObject, float> pingTime in pingTimes)
            {
                // A ping expires once its age, measured from the Time.time stored on arrival,
                // reaches the fade duration.
                if (now - pingTime.Value >= _cooldownTimer.GetFadeDuration())
                {
                    _expiredPings.Add(pingTime.Key);
                    // An expiring local ping frees one stack slot; the check for a count above 0
                    // keeps the count from going negative.
                    if (targetingService.GetLocalPlayerId() == pingOwners[pingTime.Key] && _cooldownTimer.GetCurrentStackCount() > 0)
                    {
                        _cooldownTimer.SetCurrentStackCount(_cooldownTimer.GetCurrentStackCount() - 1);
                    }
                }
            }
            // Removal happens after the scan because changing a Dictionary while enumerating it
            // throws.
            for (int i = 0; i < _expiredPings.Count; i++)
            {
                GameObject expiredPing = _expiredPings[i];
                _cooldownTimer.RemoveHighlightTimer(expiredPing);
                _cooldownTimer.RemoveStackCount(expiredPing);
                // The ping's GameObject is destroyed as well as dropped from the timer's time and
                // owner maps.
                UnityEngine.Object.Destroy(expiredPing);
            }
            _expiredPings.Clear();
        }
    }

    void UpdatePingColor(float cameraDistance, MapPingComponent mapPing, float percentage)
    {
        Color initialColor = mapPing.GetMapPingInitialColor();
        // Each channel is scaled by 1 − percentage × |distance|; 0.02 at distance 10 turns red 1.0
        // into 0.8. This color's alpha is 1.
        Color color = new Color(initialColor.r - percentage * Mathf.Abs(cameraDistance) * initialColor.r,
                                initialColor.g - percentage * Mathf.Abs(cameraDistance) * initialColor.g,
                                initialColor.b - percentage * Mathf.Abs(cameraDistance) * initialColor.b);
        // The second color keeps the same RGB at half alpha.
        Color fadedColor = new Color(color.r, color.g, color.b, 0.5f);
        mapPing.SetMapPingColor(color, fadedColor);
    }
}
