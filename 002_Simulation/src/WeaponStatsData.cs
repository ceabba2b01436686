internal sealed class WeaponStatsData
{
    public readonly int damageInflicted;
    public readonly float protoniumDamageScale;
    public readonly float shieldDamageScale;
    public readonly float damageRadius;
    public readonly float projectileSpeed;
    public readonly float projectileRange;
    public readonly float baseInaccuracy;
    public readonly float baseAirIncaauracy;
    public readonly float movementInaccuracy;
    public readonly float movementMaxThresholdSpeed;
    public readonly float gunRotationThresholdSlow;
    public readonly float movementInaccuracyDecayTime;
    public readonly float slowRotationInaccuracyDecayTime;
    public readonly float quickRotationInaccuracyDecayTime;
    public readonly float movementInaccuracyRecoveryTime;
    public readonly float repeatFireInaccuracyTotalDegrees;
    public readonly float repeatFireInaccuracyDecayTime;
    public readonly float repeatFireInaccuracyRecoveryTime;
    public readonly float fireInstantAccuracyDecayDegrees;
    public readonly float accuracyNonRecoverTime;
    public readonly float accuracyDecayTime;
    public readonly float cooldownBetweenShots;
    public readonly float manaCost;
    public readonly float plasmaTimeToFullDamage;
    public readonly float plasmaStartingRadiusScale;
    public readonly float aeroflakProximityDamage;
    public readonly float aeroflakDamageRadius;
    public readonly float aeroflakExplosionRadius;
    public readonly int teslaDamage;
    public readonly float aeroflakGroundClearance;
    public readonly float aeroflakBuffDamagePerStack;
    public readonly float aeroflakBuffTimeToExpire;
    public readonly int teslaCharges;
    public readonly int aeroflakBuffMaxStacks;
    public readonly float smartRotationCooldown;
    public readonly float smartRotationExtraCooldownTime;
    public readonly float spinUpTime;
    public readonly float spinDownTime;
    public readonly int smartRotationMaxStacks;
    public readonly float spinInitialCooldown;
    public readonly float shieldLifetime;
    public readonly float toInvisibleDuration;
    public readonly float[] groupFireScales;
    public readonly float toVisibleDuration;
    public readonly float cameraDelay;
    public readonly float cameraTime;
    public readonly float teleportTime;

    public WeaponStatsData(
        int damageInflicted,
        float protoniumDamageScale,
        float shieldDamageScale,
        float damageRadius,
        float projectileSpeed,
        float projectileRange,
        float baseInaccuracy,
        float baseAirIncaauracy,
        float movementInaccuracy,
        float movementMaxThresholdSpeed,
        float gunRotationThresholdSlow,
        float movementInaccuracyDecayTime,
        float slowRotationInaccuracyDecayTime,
        float quickRotationInaccuracyDecayTime,
        float movementInaccuracyRecoveryTime,
        float repeatFireInaccuracyTotalDegrees,
        float repeatFireInaccuracyDecayTime,
        float repeatFireInaccuracyRecoveryTime,
        float fireInstantAccuracyDecayDegrees,
        float accuracyNonRecoverTime,
        float accuracyDecayTime,
        float cooldownBetweenShots,
        float manaCost,
        float plasmaTimeToFullDamage,
        float plasmaStartingRadiusScale,
        float aeroflakProximityDamage,
        float aeroflakDamageRadius,
        float aeroflakExplosionRadius,
        int teslaDamage,
        float aeroflakGroundClearance,
        float aeroflakBuffDamagePerStack,
        float aeroflakBuffTimeToExpire,
        int teslaCharges,
        int aeroflakBuffMaxStacks,
        float smartRotationCooldown,
        float smartRotationExtraCooldownTime,
        float spinUpTime,
        float spinDownTime,
        int smartRotationMaxStacks,
        float spinInitialCooldown,
        float shieldLifetime,
        float toInvisibleDuration,
        float[] groupFireScales,
        float toVisibleDuration,
        float cameraDelay,
        float cameraTime,
        float teleportTime,
        float reserved1,
        float reserved2,
        float reserved3,
        float reserved4,
        float reserved5,
        float reserved6,
        float reserved7,
        float reserved8,
        float reserved9,
        float reserved10,
        float reserved11,
        float reserved12,
        float reserved13,
        float reserved14)
    {
        this.damageInflicted = damageInflicted;
        this.protoniumDamageScale = protoniumDamageScale;
        this.shieldDamageScale = shieldDamageScale;
        this.damageRadius = damageRadius;
        this.projectileSpeed = projectileSpeed;
        this.projectileRange = projectileRange;
        this.baseInaccuracy = baseInaccuracy;
        this.baseAirIncaauracy = baseAirIncaauracy;
        this.movementInaccuracy = movementInaccuracy;
        this.movementMaxThresholdSpeed = movementMaxThresholdSpeed;
        this.gunRotationThresholdSlow = gunRotationThresholdSlow;
        this.movementInaccuracyDecayTime = movementInaccuracyDecayTime;
        this.slowRotationInaccuracyDecayTime = slowRotationInaccuracyDecayTime;
        this.quickRotationInaccuracyDecayTime = quickRotationInaccuracyDecayTime;
        this.movementInaccuracyRecoveryTime = movementInaccuracyRecoveryTime;
        this.repeatFireInaccuracyTotalDegrees = repeatFireInaccuracyTotalDegrees;
        this.repeatFireInaccuracyDecayTime = repeatFireInaccuracyDecayTime;
        this.repeatFireInaccuracyRecoveryTime = repeatFireInaccuracyRecoveryTime;
        this.fireInstantAccuracyDecayDegrees = fireInstantAccuracyDecayDegrees;
        this.accuracyNonRecoverTime = accuracyNonRecoverTime;
        this.accuracyDecayTime = accuracyDecayTime;
        this.cooldownBetweenShots = cooldownBetweenShots;
        this.manaCost = manaCost;
        this.plasmaTimeToFullDamage = plasmaTimeToFullDamage;
        this.plasmaStartingRadiusScale = plasmaStartingRadiusScale;
        this.aeroflakProximityDamage = aeroflakProximityDamage;
        this.aeroflakDamageRadius = aeroflakDamageRadius;
        this.aeroflakExplosionRadius = aeroflakExplosionRadius;
        this.teslaDamage = teslaDamage;
        this.aeroflakGroundClearance = aeroflakGroundClearance;
        this.aeroflakBuffDamagePerStack = aeroflakBuffDamagePerStack;
        this.aeroflakBuffTimeToExpire = aeroflakBuffTimeToExpire;
        this.teslaCharges = teslaCharges;
        this.aeroflakBuffMaxStacks = aeroflakBuffMaxStacks;
        this.smartRotationCooldown = smartRotationCooldown;
        this.smartRotationExtraCooldownTime = smartRotationExtraCooldownTime;
        this.spinUpTime = spinUpTime;
        this.spinDownTime = spinDownTime;
        this.smartRotationMaxStacks = smartRotationMaxStacks;
        this.spinInitialCooldown = spinInitialCooldown;
        this.shieldLifetime = shieldLifetime;
        this.toInvisibleDuration = toInvisibleDuration;
        this.groupFireScales = groupFireScales;
        this.toVisibleDuration = toVisibleDuration;
        this.cameraDelay = cameraDelay;
        this.cameraTime = cameraTime;
        this.teleportTime = teleportTime;
    }
}
