using UnityEngine;

namespace Simulation.Hardware.Weapons
{
    internal class BaseWeaponMonoBehaviour : BaseModuleMonoBehaviour, DamageStats, ActorStateComponent
    {
        public CrosshairType crosshairType;

        int _damageInflicted;
        float _protoniumDamageScale;
        float _baseProtoniumDamageScale;
        float _shieldDamageScale;
        float _damageMultiplier = 1f;
        float _damageBoost = 1f;
        float _smartRotationCooldown;
        float _smartRotationExtraCooldownTime;
        int _smartRotationMaxStacks;

        int DamageStats.GetLevel() { return _damageInflicted; }
        void DamageStats.SetLevel(int damage) { _damageInflicted = damage; }
        float DamageStats.GetTuningA() { return _protoniumDamageScale; }
        void DamageStats.SetTuningA(float scale) { _protoniumDamageScale = scale; }
        float DamageStats.GetTuningB() { return _baseProtoniumDamageScale; }
        void DamageStats.SetTuningB(float scale) { _baseProtoniumDamageScale = scale; }
        float DamageStats.GetTuningC() { return _shieldDamageScale; }
        void DamageStats.SetTuningC(float scale) { _shieldDamageScale = scale; }
        float DamageStats.GetTuningD() { return _damageMultiplier; }
        void DamageStats.SetTuningD(float multiplier) { _damageMultiplier = multiplier; }
        float DamageStats.GetTuningE() { return _damageBoost; }
        void DamageStats.SetTuningE(float boost) { _damageBoost = boost; }

        void DamageStats.SetDamageInflicted(int damage) { _damageInflicted = damage; }
        void DamageStats.SetProtoniumDamageScale(float scale) { _protoniumDamageScale = scale; }
        void DamageStats.SetBaseProtoniumDamageScale(float scale) { _baseProtoniumDamageScale = scale; }
        void DamageStats.SetShieldDamageScale(float scale) { _shieldDamageScale = scale; }
        void DamageStats.SetDamageMultiplier(float multiplier) { _damageMultiplier = multiplier; }
        void DamageStats.SetDamageBoost(float boost) { _damageBoost = boost; }
        void DamageStats.SetDamageBonus(float bonus) { _damageBoost = bonus; }
        int DamageStats.GetDamage() { return _damageInflicted; }
        float DamageStats.GetDamageMultiplier() { return _damageMultiplier; }
        float DamageStats.GetDamageBoost() { return _damageBoost; }
        float DamageStats.GetSpreadFactor() { return _damageMultiplier; }
        float DamageStats.GetSpreadMultiplier() { return _damageBoost; }
        float DamageStats.GetProtoniumModifier() { return _protoniumDamageScale; }
        float DamageStats.GetBonusModifier() { return _shieldDamageScale; }
        int DamageStats.damage { get { return _damageInflicted; } }
        int DamageStats.Damage { get { return _damageInflicted; } }
        int DamageStats.projectileCount() { return _damageInflicted; }
        float DamageStats.damageMultiplier { get { return _damageMultiplier; } }
        float DamageStats.damageBoost { get { return _damageBoost; } }
        float DamageStats.GetDepressionAngleLimits() { return _damageMultiplier; }
        float DamageStats.GetProjectileCountBeforeServerConfirmation() { return _damageBoost; }
        float DamageStats.GetSustainedBarrelRotationSpeed() { return _damageInflicted; }

        void ActorStateComponent.SetSmartRotationCooldown(float cooldown) { _smartRotationCooldown = cooldown; }
        void ActorStateComponent.SetSmartRotationExtraCooldownTime(float extraCooldownTime) { _smartRotationExtraCooldownTime = extraCooldownTime; }
        void ActorStateComponent.SetSmartRotationMaxStacks(int maxStacks) { _smartRotationMaxStacks = maxStacks; }
    }
}
