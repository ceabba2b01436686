/// <summary>
/// Runs the minimap ping selector. It receives four components through Add and Remove, opens the
/// selector at the mouse when any of three ping axes is held, and closes it on release. While a
/// cooldown runs, each tick disables the ping buttons and fills a progress bar. Tick and the input
/// handler use the cached views without null checks, so all four components must be added before
/// input or ticks arrive.
/// </summary>
internal sealed class PingSelectorController : Svelto.ES.Legacy.IEngine, IInjectionListener, Svelto.Ticker.ITickable, Svelto.Ticker.ITickableBase
{
    public PingSelectorController()
    {
    }

    void IInjectionListener.OnDependenciesInjected()
    {
    }

    public System.Type[] AcceptedComponents()
    {
        return new System.Type[] { typeof(MinimapView2), typeof(PingSelectorView), typeof(StatusSource), typeof(CooldownTimer) };
    }

    /// <summary>
    /// The StatusSource is not stored; it only gets the input listener. A later component of a
    /// cached type replaces the earlier one.
    /// </summary>
    public void Add(Svelto.ES.Legacy.IComponent component)
    {
        if ((object)component is StatusSource)
        {
            ((object)component as StatusSource).AddInputListener(new System.Action<CharacterInputArgs>(OnCharacterInput));
        }
        else if ((object)component is MinimapView2)
        {
            minimapView = (object)component as MinimapView2;
        }
        else if ((object)component is PingSelectorView)
        {
            pingSelectorView = (object)component as PingSelectorView;
        }
        else if ((object)component is CooldownTimer)
        {
            cooldownTimer = (object)component as CooldownTimer;
        }
    }

    public void Remove(Svelto.ES.Legacy.IComponent component)
    {
        // A newly built delegate of the same method and target equals the one added, so this
        // removes the earlier subscription.
        if ((object)component is StatusSource)
        {
            ((object)component as StatusSource).RemoveInputListener(new System.Action<CharacterInputArgs>(OnCharacterInput));
        }
        else if ((object)component is MinimapView2)
        {
            minimapView = null;
        }
        else if ((object)component is PingSelectorView)
        {
            pingSelectorView = null;
        }
        else if ((object)component is CooldownTimer)
        {
            cooldownTimer = null;
        }
    }

    /// <summary>
    /// Any positive value from GetElapsedTime counts as an active cooldown, and the bar shows 1
    /// minus value divided by hide delay. For example, 3 with a delay of 4 gives 0.25. isOnCooldown
    /// makes the buttons switch off once when the cooldown starts and back on once when the value
    /// drops to zero or below.
    /// </summary>
    public void Tick(float deltaSec)
    {
        float remaining = cooldownTimer.GetElapsedTime();
        float duration = cooldownTimer.GetHideDelay();
        if (remaining > 0.0f)
        {
            if (!isOnCooldown)
            {
                SetPingButtonsEnabled(false);
                isOnCooldown = true;
            }

            pingSelectorView.SetProgressBarValue(1.0f - remaining / duration);
        }
        else if (isOnCooldown)
        {
            SetPingButtonsEnabled(true);
            pingSelectorView.SetProgressBarValue(0.0f);
            isOnCooldown = false;
        }
    }

    private void OnCharacterInput(CharacterInputArgs input)
    {
        float firstPingAxis = input.axisValues[16];
        float secondPingAxis = input.axisValues[18];
        float thirdPingAxis = input.axisValues[17];
        // Any of the three axes above zero counts as the selector being held.
        if (firstPingAxis > 0.0f || secondPingAxis > 0.0f || thirdPingAxis > 0.0f)
        {
            // The selector opens, plays its sound and takes its position only on the press that
            // opens it, so it stays put while the input is held.
            if (!isSelectorOpen)
            {
                pingSelectorView.SetPingSelectorActive(true);
                Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517138472), (Fabric.EventAction)0);
                float scaledHalfSize = minimapView.GetScaledHalfMapSize();
                float unscaledHalfSize = minimapView.GetUnscaledHalfMapSize();
                UnityEngine.Vector2 pixelOffset = minimapView.GetPixelOffset();
                // x is measured from the right edge of the screen plus the map's pixel offset, and
                // y from the bottom minus that offset.
                float mapX = UnityEngine.Screen.width - UnityEngine.Input.mousePosition.x + pixelOffset.x;
                float mapY = UnityEngine.Input.mousePosition.y - pixelOffset.y;
                float mapZ = UnityEngine.Input.mousePosition.z;
                // Screen pixels are converted to unscaled map units by dividing by the scaled map
                // size and multiplying by the unscaled size, with x negated. For example, scaled
                // half 100, unscaled half 50 and mapX 40 give x = -(40 / 200 * 100) = -20.
                pingSelectorView.SetPingSelectorPosition(new UnityEngine.Vector3(-(mapX / (scaledHalfSize * 2.0f) * unscaledHalfSize * 2.0f), mapY / (scaledHalfSize * 2.0f) * unscaledHalfSize * 2.0f, mapZ));
                // The selector is drawn at 2.0 when the cursor is outside the map and at 1.5
                // inside it.
                if (IsOutsideMap(UnityEngine.Input.mousePosition))
                {
                    pingSelectorView.SetPingSelectorScale(2.0f);
                }
                else
                {
                    pingSelectorView.SetPingSelectorScale(1.5f);
                }

                isSelectorOpen = true;
            }
        }
        else if (isSelectorOpen)
        {
            pingSelectorView.SetPingSelectorActive(false);
            Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517139444), (Fabric.EventAction)0);
            isSelectorOpen = false;
        }
    }

    /// <summary>
    /// Only positions past the map's upper edge on x or y count as outside; negative values count
    /// as inside.
    /// </summary>
    private bool IsOutsideMap(UnityEngine.Vector3 mousePosition)
    {
        UnityEngine.Vector2 pixelOffset = minimapView.GetPixelOffset();
        float scaledHalfSize = minimapView.GetScaledHalfMapSize();
        UnityEngine.Vector3 mapPosition = new UnityEngine.Vector3(UnityEngine.Screen.width - mousePosition.x + pixelOffset.x, mousePosition.y - pixelOffset.y, mousePosition.z);
        if (mapPosition.x > scaledHalfSize * 2.0f || mapPosition.y > scaledHalfSize * 2.0f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The three ping types are always enabled or disabled together.
    /// </summary>
    private void SetPingButtonsEnabled(bool enabled)
    {
        pingSelectorView.SetButtonsEnabledOfType(Simulation.PingType.MOVE_HERE, enabled);
        pingSelectorView.SetButtonsEnabledOfType(Simulation.PingType.GOING_HERE, enabled);
        pingSelectorView.SetButtonsEnabledOfType(Simulation.PingType.DANGER, enabled);
    }

    private MinimapView2 minimapView;
    private PingSelectorView pingSelectorView;
    private CooldownTimer cooldownTimer;
    private bool isOnCooldown;
    private bool isSelectorOpen;
}
