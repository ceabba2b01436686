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

    Dispatcher<FadeState, int> GetFadeInEvent();
    Dispatcher<FadeState, int> GetHighlightEvent();
    Dispatcher<FadeState, int> GetFadeOutEvent();
    Renderer GetOverlayRenderer();
    Renderer GetIconRenderer();
    float GetFadeInElapsed();
    void SetFadeInElapsed(float elapsed);
    float GetFadeInDuration();
    float GetHighlightElapsed();
    void SetHighlightElapsed(float elapsed);
    float GetHighlightOffset();
    float GetHoldElapsed();
    void SetHoldElapsed(float elapsed);
    float GetHoldDuration();
    float GetHideElapsed();
    void SetHideElapsed(float elapsed);
    float GetHideDuration();
    float GetFadeOutElapsed();
    void SetFadeOutElapsed(float elapsed);
    float GetFadeOutDuration();
}
