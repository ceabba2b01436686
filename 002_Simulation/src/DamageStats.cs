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

    void SetDamageInflicted(int p0) { SetLevel(p0); }
    void SetProtoniumDamageScale(float p0) { SetTuningA(p0); }
    void SetBaseProtoniumDamageScale(float p0) { SetTuningB(p0); }
    void SetShieldDamageScale(float p0) { SetTuningC(p0); }
    void SetDamageMultiplier(float p0) { SetTuningD(p0); }
    void SetDamageBoost(float p0) { SetTuningE(p0); }
    void SetDamageBonus(float p0) { SetTuningE(p0); }
    int GetDamage() { return GetLevel(); }
    float GetDamageMultiplier() { return GetTuningD(); }
    float GetDamageBoost() { return GetTuningE(); }
    float GetSpreadFactor() { return GetTuningD(); }
    float GetSpreadMultiplier() { return GetTuningE(); }
    float GetProtoniumModifier() { return GetTuningA(); }
    float GetBonusModifier() { return GetTuningC(); }
    int damage { get { return GetLevel(); } }
    int Damage { get { return GetLevel(); } }
    int projectileCount() { return GetLevel(); }
    float damageMultiplier { get { return GetTuningD(); } }
    float damageBoost { get { return GetTuningE(); } }
    float GetDepressionAngleLimits() { return GetLevel(); }
    float GetProjectileCountBeforeServerConfirmation() { return GetTuningD(); }
    float GetSustainedBarrelRotationSpeed() { return GetTuningE(); }
}
