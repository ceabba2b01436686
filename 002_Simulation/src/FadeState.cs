/*
 * Holds movement values, health, shield and energy each with a maximum, plus body and turret
 * renderers. Change dispatchers exist for speed, health and shield only, so energy and
 * acceleration have setters but no dispatcher to observe them.
 */
using Svelto.ECS.Legacy;
using UnityEngine;

internal interface FadeState
{
    float GetSpeed();

    float GetTurnRate();

    void SetSpeed(float speed);

    float GetMaxSpeed();

    float GetAcceleration();

    void SetAcceleration(float acceleration);

    Renderer GetBodyRenderer();

    Renderer GetTurretRenderer();

    float GetHealth();

    float GetMaxHealth();

    void SetHealth(float health);

    float GetShield();

    float GetMaxShield();

    void SetShield(float shield);

    float GetEnergy();

    float GetMaxEnergy();

    void SetEnergy(float energy);

    Dispatcher<FadeState, int> GetOnSpeedChanged();
    Dispatcher<FadeState, int> GetOnHealthChanged();

    Dispatcher<FadeState, int> GetOnShieldChanged();

    Dispatcher<FadeState, int> GetFadeInEvent() { return GetOnSpeedChanged(); }
    Dispatcher<FadeState, int> GetHighlightEvent() { return GetOnHealthChanged(); }
    Dispatcher<FadeState, int> GetFadeOutEvent() { return GetOnShieldChanged(); }
    Renderer GetOverlayRenderer() { return GetBodyRenderer(); }
    Renderer GetIconRenderer() { return GetTurretRenderer(); }
    float GetFadeInElapsed() { return GetSpeed(); }
    void SetFadeInElapsed(float elapsed) { SetSpeed(elapsed); }
    float GetFadeInDuration() { return GetMaxSpeed(); }
    float GetHighlightElapsed() { return GetAcceleration(); }
    void SetHighlightElapsed(float elapsed) { SetAcceleration(elapsed); }
    float GetHighlightOffset() { return GetTurnRate(); }
    float GetHoldElapsed() { return GetHealth(); }
    void SetHoldElapsed(float elapsed) { SetHealth(elapsed); }
    float GetHoldDuration() { return GetMaxHealth(); }
    float GetHideElapsed() { return GetShield(); }
    void SetHideElapsed(float elapsed) { SetShield(elapsed); }
    float GetHideDuration() { return GetMaxShield(); }
    float GetFadeOutElapsed() { return GetEnergy(); }
    void SetFadeOutElapsed(float elapsed) { SetEnergy(elapsed); }
    float GetFadeOutDuration() { return GetMaxEnergy(); }
}
