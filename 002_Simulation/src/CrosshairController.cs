/*
 * Drives a weapon crosshair made of separate GameObjects for the normal, hit, destroyed and
 * blocked looks. It shows one of them according to the current state and holds the hit look for
 * hitDuration seconds after each Fire. It also pushes the offset sprites outward by a moving
 * average of the weapon spread. Show and Hide register and unregister this controller as an
 * observer of the weapon state controller. Reset, UpdateOffsets, UpdateHitState, SetState and
 * OnFire are virtual so subclasses can change them.
 */
using System.Collections.Generic;
using Simulation.Hardware.Weapons;

internal partial class CrosshairController
{
    /// <summary>
    /// hitDuration comes from the widget. When offsetRoot is null, offsetTargets stays empty and
    /// UpdateOffsets moves nothing.
    /// </summary>
    internal CrosshairController(UnityEngine.GameObject normalObject, UnityEngine.GameObject hitObject, UnityEngine.GameObject destroyedObject, UnityEngine.GameObject blockedObject, UnityEngine.GameObject offsetRoot, WeaponStateController controller, Simulation.Hardware.Weapons.CrosshairWidget widget, float scale)
    {
        normalCrosshair = normalObject;
        hitCrosshair = hitObject;
        destroyedCrosshair = destroyedObject;
        blockedCrosshair = blockedObject;
        weaponStateController = controller;
        spreadScale = scale;
        hitDuration = widget.HitDuration;
        if ((UnityEngine.Object)offsetRoot != (UnityEngine.Object)null)
        {
            CollectOffsetTargets(offsetRoot);
        }
    }

    /// <summary>
    /// This shorter form leaves the destroyed and blocked objects null and keeps the default
    /// hitDuration of 0.2 seconds. SetState and SetBlocked both check those objects for null.
    /// </summary>
    internal CrosshairController(UnityEngine.GameObject normalObject, UnityEngine.GameObject hitObject, WeaponStateController controller, Simulation.Hardware.Weapons.CrosshairWidget widget, float scale)
    {
        normalCrosshair = normalObject;
        hitCrosshair = hitObject;
        spreadScale = scale;
        weaponStateController = controller;
    }

    public void SetRawSpread(float spread)
    {
        rawSpread = spread;
    }

    public bool IsHidden()
    {
        return hidden;
    }

    public void SetHidden(bool value)
    {
        hidden = value;
    }

    internal virtual void Reset()
    {
    }

    /// <summary>
    /// Each target moves down its own up axis from its stored start position. For example, an
    /// average spread of 0.1 with spreadScale 60 gives a shift of 6 units.
    /// </summary>
    internal virtual void UpdateOffsets()
    {
        float averageSpread = GetAverageSpread();
        for (int i = 0; i < offsetTargets.Count; ++i)
        {
            OffsetTarget target = offsetTargets[i];
            target.transform.localPosition = target.initialPosition - target.transform.up * averageSpread * spreadScale;
        }
    }

    internal void Show()
    {
        weaponStateController.RegisterObserver(this);
    }

    internal void Hide()
    {
        weaponStateController.UnregisterObserver(this);
    }

    /// <summary>
    /// Each call adds one sample, so calling UpdateOffsets once per frame averages the last 8
    /// frames. The queue is never empty at the division, because a sample is enqueued first.
    /// </summary>
    protected float GetAverageSpread()
    {
        spreadSamples.Enqueue(rawSpread);
        while (spreadSamples.Count > 8)
        {
            spreadSamples.Dequeue();
        }

        float total = 0.0f;
        foreach (float sample in spreadSamples)
        {
            total += sample;
        }

        total /= spreadSamples.Count;
        return total;
    }

    /// <summary>
    /// Only the sprites at even indices (0, 2, 4 and so on) become offset targets, in the order
    /// GetComponentsInChildren returns them, inactive ones included. Each target's start position
    /// is captured now, so call this while the sprites are at rest.
    /// </summary>
    internal void CollectOffsetTargets(UnityEngine.GameObject root)
    {
        UISprite[] sprites = root.GetComponentsInChildren<UISprite>(true);
        int index = 0;
        foreach (UISprite sprite in sprites)
        {
            if ((index & 1) == 0)
            {
                offsetTargets.Add(new OffsetTarget(sprite.transform, sprite, sprite.transform.localPosition));
            }

            ++index;
        }
    }

    /// <summary>
    /// Hit and Destroyed fall back to Normal only when this runs after hitEndTime has passed, so it
    /// needs to be called regularly, such as every frame.
    /// </summary>
    internal virtual void UpdateHitState()
    {
        if (state == CrosshairController.CrosshairState.Hit || state == CrosshairController.CrosshairState.Destroyed)
        {
            if (UnityEngine.Time.time > hitEndTime)
            {
                SetState(CrosshairController.CrosshairState.Normal);
            }
        }
    }

    /// <summary>
    /// Each hit restarts the timer. A destroying hit skips OnFire, so the damage hook sees only
    /// plain hits.
    /// </summary>
    public void Fire(bool destroyed, int damage)
    {
        hitEndTime = UnityEngine.Time.time + hitDuration;
        if (destroyed)
        {
            SetState(CrosshairController.CrosshairState.Destroyed);
        }
        else
        {
            SetState(CrosshairController.CrosshairState.Hit);
            OnFire(damage);
        }
    }

    protected virtual void OnFire(int damage)
    {
    }

    /// <summary>
    /// Blocking toggles the visible objects directly and leaves state unchanged.
    /// </summary>
    public void SetBlocked(bool blocked)
    {
        if ((UnityEngine.Object)blockedCrosshair != (UnityEngine.Object)null)
        {
            blockedCrosshair.SetActive(blocked);
        }

        normalCrosshair.SetActive(!blocked);
    }

    /// <summary>
    /// Setting the current state again does nothing, so the objects are toggled only on a real
    /// change.
    /// </summary>
    internal virtual void SetState(CrosshairController.CrosshairState newState)
    {
        if (state != newState)
        {
            hitCrosshair.SetActive(newState == CrosshairController.CrosshairState.Hit);
            if ((UnityEngine.Object)destroyedCrosshair != (UnityEngine.Object)null)
            {
                destroyedCrosshair.SetActive(newState == CrosshairController.CrosshairState.Destroyed);
            }

            // The normal object is touched only when no blocked crosshair is showing, so a state
            // change does not reveal the normal sprite over the blocked one.
            if ((UnityEngine.Object)blockedCrosshair == (UnityEngine.Object)null || !blockedCrosshair.activeInHierarchy)
            {
                normalCrosshair.SetActive(newState == CrosshairController.CrosshairState.Normal);
            }

            state = newState;
        }
    }

    protected float hitDuration = 0.2f;

    protected float spreadScale = 60.0f;

    protected System.Collections.Generic.List<OffsetTarget> offsetTargets = new System.Collections.Generic.List<OffsetTarget>();

    /// <summary>
    /// With capacity 9, the queue can briefly hold a ninth sample before GetAverageSpread trims it
    /// back to 8.
    /// </summary>
    private System.Collections.Generic.Queue<float> spreadSamples = new System.Collections.Generic.Queue<float>(9);

    protected WeaponStateController weaponStateController;

    protected float hitEndTime;

    protected float rawSpread;

    private UnityEngine.GameObject normalCrosshair;

    private UnityEngine.GameObject hitCrosshair;

    private UnityEngine.GameObject destroyedCrosshair;

    private UnityEngine.GameObject blockedCrosshair;

    protected CrosshairController.CrosshairState state;

    private bool hidden;
}
