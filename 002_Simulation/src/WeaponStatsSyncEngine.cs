/*
 * Engine that, whenever a CharacterNode is added, looks up weapon stats for the group of its input
 * item descriptor and writes them across the node's components. These cover aim inaccuracy,
 * projectile speed, range, damage, resource cost, fire rate and timings, and smart-rotation state.
 * The nodesDB setter stores the node database and GetNodeDatabase returns it. Removing a node does
 * nothing, so values written on add stay on the components.
 */
using Svelto.ECS;

internal sealed class WeaponStatsSyncEngine : WeaponStatsLoader, IEngine, INodesEngine, IQueryableNodeEngine, INodeEngine<INode>
{
    IEngineNodeDB _enginesNodeDB;

    public WeaponStatsSyncEngine()
    {
    }

    public IEngineNodeDB GetNodeDatabase()
    {
        return _enginesNodeDB;
    }

    public IEngineNodeDB nodesDB 
    {
		set { _enginesNodeDB = value; }
    }

    public System.Type[] AcceptedNodes()
    {
        return new System.Type[] { typeof(CharacterNode) };
    }

    public void Add(INode node)
    {
        CharacterNode enginesEntity = node as CharacterNode;

        // Same group-id lookup as WeaponDamageApplyEngine, keyed on the input's item descriptor.
        WeaponStatsData statsData = weaponStats[EntityGroupMapper.GetGroupId(enginesEntity.input.itemDescriptor)];

        SetStatsData(enginesEntity, statsData);
    }

    public void Remove(INode node)
    {
    }

    private void SetStatsData(CharacterNode enginesNode, WeaponStatsData statsData)
    {
        // Read once here and passed on to SetInstantCalls, which sends it with the timings-loaded
        // event.
        ItemDescriptor itemDescriptor = enginesNode.input.itemDescriptor;

        // Writes go to separate components in turn; only the fire timings below are followed by an
        // event.
        SetWeaponStats(enginesNode, statsData);

        AttachmentData resourceStatsComponent = enginesNode.attachment;
        SetResourceStats(resourceStatsComponent, statsData);

        ActorStats fireInterval = enginesNode.stats;
        SetInstantCalls(fireInterval, statsData, itemDescriptor);

        enginesNode.state.SetSmartRotationCooldown(statsData.smartRotationCooldown);
        enginesNode.state.SetSmartRotationExtraCooldownTime(statsData.smartRotationExtraCooldownTime);
        enginesNode.state.SetSmartRotationMaxStacks(statsData.smartRotationMaxStacks);
    }

    private void SetWeaponStats(CharacterNode enginesNode, WeaponStatsData statsData)
    {
        AimStats statDependentMovementInaccuracy = enginesNode.aim;
        ProjectileStats projectileStats = enginesNode.projectile;
        AudioComponent4 maxRange = enginesNode.audio;
        DamageStats damageInflictor = enginesNode.damage;

        SetInaccuracyStats(statDependentMovementInaccuracy, statsData);
        SetProjectileStats(projectileStats, statsData);
        SetMaxRangeStats(maxRange, statsData);
        SetDamageStats(damageInflictor, statsData);
    }

    private void SetInaccuracyStats(
        AimStats stats, 
        WeaponStatsData statsData)
    {
        stats.SetBaseInaccuracy(statsData.baseInaccuracy);
        // The source field name is used exactly as WeaponStatsData declares it.
        stats.SetBaseAirInaccuracy(statsData.baseAirIncaauracy);
        stats.SetMovementInaccuracy(statsData.movementInaccuracy);
        stats.SetMovementMaxThresholdSpeed(statsData.movementMaxThresholdSpeed);
        stats.SetGunRotationThresholdSlow(statsData.gunRotationThresholdSlow);
        stats.SetMovementInaccuracyDecayTime(statsData.movementInaccuracyDecayTime);
        stats.SetSlowRotationInaccuracyDecayTime(statsData.slowRotationInaccuracyDecayTime);
        stats.SetQuickRotationInaccuracyDecayTime(statsData.quickRotationInaccuracyDecayTime);
        stats.SetMovementInaccuracyRecoveryTime(statsData.movementInaccuracyRecoveryTime);
        stats.SetRepeatFireInaccuracyTotalDegrees(statsData.repeatFireInaccuracyTotalDegrees);
        stats.SetRepeatFireInaccuracyDecayTime(statsData.repeatFireInaccuracyDecayTime);
        stats.SetRepeatFireInaccuracyRecoveryTime(statsData.repeatFireInaccuracyRecoveryTime);
        stats.SetFireInstantAccuracyDecayDegrees(statsData.fireInstantAccuracyDecayDegrees);
        stats.SetAccuracyNonRecoverTime(statsData.accuracyNonRecoverTime);
        stats.SetAccuracyDecayTime(statsData.accuracyDecayTime);
    }

    private void SetProjectileStats(ProjectileStats stats, WeaponStatsData statsData)
    {
        stats.SetProjectileSpeed(statsData.projectileSpeed);
    }

    private void SetMaxRangeStats(AudioComponent4 stats, WeaponStatsData statsData)
    {
        // Range is stored on the node's audio component and taken from projectileRange.
        stats.maxRange = statsData.projectileRange;
    }

    private void SetDamageStats(DamageStats stats, WeaponStatsData statsData)
    {
        stats.SetDamageInflicted(statsData.damageInflicted);
        // One scale value sets both the current and the base protonium damage, so they start out
        // equal.
        stats.SetProtoniumDamageScale(statsData.protoniumDamageScale);
        stats.SetBaseProtoniumDamageScale(statsData.protoniumDamageScale);
        stats.SetShieldDamageScale(statsData.shieldDamageScale);
        // Both factors are reset to 1 on every add, replacing whatever values the component held
        // before.
        stats.SetDamageMultiplier(1f);
        stats.SetDamageBoost(1f);
    }

    private void SetResourceStats(AttachmentData stats, WeaponStatsData statsData)
    {
        // The stats' manaCost becomes the attachment's factor.
        stats.SetFactor(statsData.manaCost);
    }

    private void SetInstantCalls(
        ActorStats fireInterval, 
        WeaponStatsData statsData, 
        ItemDescriptor itemDescriptor)
    {
        fireInterval.SetFireRate(statsData.cooldownBetweenShots);
        fireInterval.SetFireTimings(statsData.groupFireScales);

        // Both fire settings are written before the dispatch, so listeners see the new rate and
        // timings. They receive a reference to this method's parameter, so reassigning it does not
        // change the node's input.
        fireInterval.GetFireTimingsLoaded().Dispatch(ref itemDescriptor);
    }
}
