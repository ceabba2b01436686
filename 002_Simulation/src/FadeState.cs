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
}
