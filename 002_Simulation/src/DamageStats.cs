/*
 * Get and set pairs for an integer level and five float tuning values, A through E.
 */
using UnityEngine;

interface DamageStats
{
    int GetLevel();
    void SetLevel(int p0);
    float GetTuningA();
    void SetTuningA(float p0);
    float GetTuningB();
    void SetTuningB(float p0);
    float GetTuningC();
    void SetTuningC(float p0);
    float GetTuningD();
    void SetTuningD(float p0);
    float GetTuningE();
    void SetTuningE(float p0);

    void SetDamageInflicted(int p0);
    void SetProtoniumDamageScale(float p0);
    void SetBaseProtoniumDamageScale(float p0);
    void SetShieldDamageScale(float p0);
    void SetDamageMultiplier(float p0);
    void SetDamageBoost(float p0);
    void SetDamageBonus(float p0);
    int GetDamage();
    float GetDamageMultiplier();
    float GetDamageBoost();
    float GetSpreadFactor();
    float GetSpreadMultiplier();
    float GetProtoniumModifier();
    float GetBonusModifier();
    int damage { get; }
    int Damage { get; }
    int projectileCount();
    float damageMultiplier { get; }
    float damageBoost { get; }
    float GetDepressionAngleLimits();
    float GetProjectileCountBeforeServerConfirmation();
    float GetSustainedBarrelRotationSpeed();
}
