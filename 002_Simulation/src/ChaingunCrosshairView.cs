/*
 * Chaingun crosshair that, after each base hit-state update, spins a rotating part and cross-fades
 * a blurred sprite against a base sprite, both driven by the weapon's SpreadMultiplier.
 */
using Simulation.Hardware.Weapons;
using UnityEngine;

sealed class ChaingunCrosshairView : CrosshairController
{
    private ChaingunCrosshairInfo _chaingunCrosshairInfo;

    /// <summary>
    /// Hands the chaingun info's Default, Damage, ShieldHit and NoFire entries to the base
    /// controller, with null in the fifth slot. It keeps the info for the per-update animation.
    /// </summary>
    internal ChaingunCrosshairView(CrosshairWidget widgetItem, WeaponStateController crosshairNode, float cooldownTime)
        : base(widgetItem.chaingunCrosshairInfo.Default, widgetItem.chaingunCrosshairInfo.Damage, widgetItem.chaingunCrosshairInfo.ShieldHit, widgetItem.chaingunCrosshairInfo.NoFire, null, crosshairNode, widgetItem, cooldownTime)
    {
        _chaingunCrosshairInfo = widgetItem.chaingunCrosshairInfo;
    }

    internal override void UpdateHitState()
    {
        // The base update runs first, so the spin and fade are applied after it.
        base.UpdateHitState();

        updateDinamicCrosshair();
    }

    private void updateDinamicCrosshair()
    {
        float weaponSpinDifference = weaponStateController.SpreadMultiplier;
        // Spin is frame-rate independent: degrees about z equal SpreadMultiplier × rotationSpeed ×
        // deltaTime, e.g. 0.5 × 360 × 0.02 = 3.6 degrees this frame.
        _chaingunCrosshairInfo.rotatingPart.Rotate(new Vector3(0f, 0f, weaponSpinDifference * _chaingunCrosshairInfo.rotationSpeed * Time.deltaTime));

        Color blurredSpriteColor = _chaingunCrosshairInfo.blurredSprite.color;
        // Blur alpha rises linearly up to blurMaxThreshold and stays at 1 from there on; threshold
        // 2 and multiplier 0.5 give 0.25. A threshold of 0 skips the division and keeps full blur.
        if (_chaingunCrosshairInfo.blurMaxThreshold != 0f && weaponSpinDifference < _chaingunCrosshairInfo.blurMaxThreshold)
            blurredSpriteColor.a = weaponSpinDifference / _chaingunCrosshairInfo.blurMaxThreshold;
        else
            blurredSpriteColor.a = 1f;
        // Color is a struct, so the edited copy must be assigned back for the sprite to change.
        _chaingunCrosshairInfo.blurredSprite.color = blurredSpriteColor;

        Color baseSpriteColor = _chaingunCrosshairInfo.baseSprite.color;
        // Base alpha is the complement, so the two sprites always sum to full opacity: 0.25
        // blurred gives 0.75 base.
        baseSpriteColor.a = 1f - blurredSpriteColor.a;
        _chaingunCrosshairInfo.baseSprite.color = baseSpriteColor;
    }
}
