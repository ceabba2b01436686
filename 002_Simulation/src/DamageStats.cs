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
    void __ne990cd554b25d303016eb086(int p0) { SetLevel(p0); }
    void __n93ee2a242606314a23582226(float p0) { SetTuningA(p0); }
    void __neae8ab16dabd908b38abf816(float p0) { SetTuningB(p0); }
    void __n613159230981768dde1f6aa4(float p0) { SetTuningC(p0); }
    void __ne8ec15b97249c9cbf177cd63(float p0) { SetTuningD(p0); }
    void __n9946bdd2b60169a5337db6f2(float p0) { SetTuningE(p0); }
    int __n1dd1ec4ea0839bcf71989153() { return GetLevel(); }
    float __n4d1f4d8277f0f5df046ce569() { return GetTuningD(); }
    float __nc6ec1908b417f6dcd4b44c35() { return GetTuningE(); }
    float GetDepressionAngleLimits() { return GetLevel(); }
    float GetProjectileCountBeforeServerConfirmation() { return GetTuningD(); }
    float GetSustainedBarrelRotationSpeed() { return GetTuningE(); }
}
