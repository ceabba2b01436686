/*
 * Resolves weapon shots for spawned nodes. Add subscribes OnFire to each node's fire event, and
 * each shot casts one ray per fire direction through TargetRaycaster. Enemy hits go to the node's
 * stats. Every other hit is appended to five parallel lists, which SendHits packs into a reused
 * blueprint for sendMissesCommand before ClearHits empties them. All per-shot state is reset after
 * each shot.
 */
using System;
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Observer;
using UnityEngine;

internal sealed class WeaponTargetingEngine3 : SingleNodeEngine<SpawnNode>, IInjectionListener
{
#pragma warning disable 0169

    /// <summary>
    /// Live nodes by ID; OnFire ignores ids that are not in this map.
    /// </summary>
    Dictionary<int, SpawnNode> spawnNodes = new Dictionary<int, SpawnNode>(50);

    FasterList<HitPoint> enemyHits = new FasterList<HitPoint>(20);

    /// <summary>
    /// Parallel lists in which entry i of each list describes the same recorded hit. They must be
    /// appended and cleared together.
    /// </summary>
    public FasterList<Vector3> HitPoints = new FasterList<Vector3>(20);

    public FasterList<Vector3> HitNormals = new FasterList<Vector3>(20);

    public FasterList<bool> HitFlags = new FasterList<bool>(20);

    public FasterList<bool> HitVisible = new FasterList<bool>(20);

    public FasterList<TargetType> HitTargetTypes = new FasterList<TargetType>(20);

    /// <summary>
    /// Lets the impact effect for non-damageable, non-environment hits play once per shot.
    /// </summary>
    bool secondaryEffectPlayed;

    MultipleFireMissesCommand sendMissesCommand;

    /// <summary>
    /// Target ids already hit during this shot, so only the first hit on each target is marked as
    /// first.
    /// </summary>
    HashSet<int> hitTargets = new HashSet<int>();

    TargetRegistry targetIdResolver;

    TargetLinkIndex targetIdMapper;

    TargetingService teamChecker;

    TargetHandlerRegistry itemCatalog;

    CommandBuilder commandBuilder;

    FrameTimer statsProvider;

    ShipBlueprint blueprint = new ShipBlueprint();

    /// <summary>
    /// Runs after injection, so CommandBuilder is already set. The command is built once and reused
    /// for every shot.
    /// </summary>
    void IInjectionListener.OnDependenciesInjected()
    {
        sendMissesCommand = this.CommandBuilder.Build<MultipleFireMissesCommand>();
    }

    [Inject]
    internal TargetRegistry TargetIdResolver
    {
        private get { return targetIdResolver; }

        set { targetIdResolver = value; }
    }

    [Inject]
    internal TargetLinkIndex TargetIdMapper
    {
        private get { return targetIdMapper; }

        set { targetIdMapper = value; }
    }

    [Inject]
    internal TargetingService TeamChecker
    {
        private get { return teamChecker; }

        set { teamChecker = value; }
    }

    [Inject]
    internal TargetHandlerRegistry ItemCatalog
    {
        private get { return itemCatalog; }

        set { itemCatalog = value; }
    }

    [Inject]
    internal CommandBuilder CommandBuilder
    {
        get { return commandBuilder; }
        private set { commandBuilder = value; }
    }

    [Inject]
    internal FrameTimer StatsProvider
    {
        get { return statsProvider; }
        private set { statsProvider = value; }
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate node ID.
    /// </summary>
    protected override void Add(SpawnNode node)
    {
        spawnNodes.Add(node.ID, node);

        node.FireComponent.FireEvent().subscribers += OnFire;
    }

    protected override void Remove(SpawnNode node)
    {
        spawnNodes.Remove(node.ID);

        node.FireComponent.FireEvent().subscribers -= OnFire;
    }

    void OnFire(FireSource source, int nodeId)
    {
        SpawnNode node;

        if (spawnNodes.TryGetValue(nodeId, out node) && node.Health.IsActive())
        {
            ProcessShot(node);

            // Cleared after the shot so the next one starts with no first-hit history and the
            // once-per-shot effect available again.
            hitTargets.Clear();

            secondaryEffectPlayed = false;
        }
    }

    void ProcessShot(SpawnNode node)
    {
        int i;

        var id = node.ID;

        var maxRange = node.Targeting.maxRange;

        var origin = node.HealthData.T.position;

        HitPoint hit = new HitPoint();

        var ray = new TargetRaycaster.TargetRay()
        {
            Origin = origin,
            MaxDistance = maxRange
        };

        // The local player's id is the query team. Shields are checked, and PrimaryTag marks own
        // shields.
        var query = new TargetRaycaster.TargetQuery()
        {
            ItemCatalog = ItemCatalog,
            IdResolver = TargetIdResolver,
            IdMapper = TargetIdMapper,
            TeamChecker = TeamChecker,
            Team = TeamChecker.GetLocalPlayerId(),
            SkipShields = false,
            Tag = TargetRaycaster.PrimaryTag
        };

        var directions = node.FireComponent.GetFireDirections();

        int hitsRecorded = 0;

        for (i = 0; i < directions.Count; i++)
        {
            ray.Direction = directions[i];

            var hasHit = (TargetRaycaster.FindTarget(ref ray, ref query, ref hit));

            if (hasHit)
            {
                // Only the first four hits of a shot pass true: the counter is 0..3 for them, and
                // every later hit gets false.
                bool playEffect = hitsRecorded++ < 4;

                ProcessHit(node, hit, playEffect);
            }
        }

        // Stats receive an array copy of the enemy hits; the list is then cleared for the next
        // shot.
        if (enemyHits.Count > 0)
        {
            var stats = node.Stats;

            stats.SetHits(enemyHits.ToArray());
            stats.SetHitCount(enemyHits.Count);

            stats.HitsChanged().Dispatch(ref id);

            enemyHits.Clear();
        }

        // Runs on every processed shot, even one with no recorded hits. It must come before
        // ClearHits because the blueprint is built from the lists.
        SendHits(node);
        ClearHits();
    }

    /// <summary>
    /// Splits a hit three ways. Enemy damageable hits play a hit effect and go to enemyHits without
    /// being recorded. Self, ally or ally-structure hits play an impact effect and are recorded.
    /// Non-damageable hits play an impact effect and are recorded too.
    /// </summary>
    void ProcessHit(SpawnNode node, HitPoint hit, bool playEffect)
    {
        bool recordHit = true;

        var quatAfterCollision = Quaternion.LookRotation(hit.normal);

        var targetType = hit.targetType;

        if (LayerTargetMapper.IsDamageable(targetType))
        {
            bool firstHitOnTarget = true;

            int targetId = hit.targetId;

            // For example, three rays on one target give firstHitOnTarget values of true, false
            // and false.
            if (hitTargets.Contains(targetId))
            {
                firstHitOnTarget = false;
            }
            else
            {
                hitTargets.Add(targetId);
            }

            int mappedId = TargetIdMapper.GetValue(targetType, hit.targetId);

            var targetIsAlly = TeamChecker.IsAlly(targetType, mappedId);

            bool shooterIsAlly = TeamChecker.IsAlly(TargetType.Player, node.Health.GetOwnerId());

            if (!hit.HitsAlly && !hit.HitsSelf && !hit.HitsAllyStructure)
            {
                recordHit = false;

                Block block = null;

                var cubeWorld = ItemCatalog.Get(targetType, hit.targetId);

                block = CubeFaceHelper.GetCubeAtPosition(hit.kgl.Coordinates, cubeWorld);

                bool cubeAlive = IsCubeAlive(block);

                PlayHitEffect(hit.point, quatAfterCollision, cubeAlive, hit.HitsSelf, targetType, node, targetIsAlly, shooterIsAlly, firstHitOnTarget);

                // Only locally owned shooters report enemy hits to stats.
                if (node.Health.IsLocallyOwned())
                {
                    enemyHits.Add(hit);
                }
            }

            if (recordHit)
            {
                PlayImpactEffect(ref hit, quatAfterCollision, targetType, node, firstHitOnTarget);

                RecordHit(hit, targetType);
            }
        }
        else
        {
            // Environment effects use the first-four limit. Other non-damageable types play at
            // most once per shot.
            if (targetType == TargetType.Environment)
            {
                PlayImpactEffect(ref hit, quatAfterCollision, targetType, node, playEffect);
            }
            else
            {
                PlayImpactEffect(ref hit, quatAfterCollision, targetType, node, !secondaryEffectPlayed);

                secondaryEffectPlayed = true;
            }

            RecordHit(hit, targetType);
        }
    }

    void RecordHit(HitPoint hit, TargetType targetType)
    {
        HitPoints.Add(hit.point);

        HitNormals.Add(hit.normal);

        HitVisible.Add(true);

        // One flag stands for a self, ally or ally-structure hit.
        HitFlags.Add(hit.HitsSelf || hit.HitsAllyStructure || hit.HitsAlly);

        HitTargetTypes.Add(targetType);
    }

    void ClearHits()
    {
        HitPoints.Clear();

        HitNormals.Clear();

        HitVisible.Clear();

        HitFlags.Clear();

        HitTargetTypes.Clear();
    }

    void SendHits(SpawnNode node)
    {
        blueprint.Initialize(HitPoints.Count, node.Health.GetWeaponId(), node.Input.itemDescriptor, HitPoints, HitNormals, HitFlags, HitVisible,
                StatsProvider.GetElapsedSeconds(), HitTargetTypes);

        sendMissesCommand.Inject(blueprint).Execute();
    }

    bool IsCubeAlive(Block block)
    {
        // A missing block counts as not alive.
        if (block != null && block.health > 0)
        {
            return true;
        }

        return false;
    }

    void PlayHitEffect(Vector3 point, Quaternion rotation, bool cubeAlive, bool hitsSelf, TargetType targetType, PlayerNode5 node, bool targetIsAlly, bool shooterIsAlly, bool firstHitOnTarget)
    {
        HitInfo hitInfo = new HitInfo(targetType, node.Input.itemDescriptor, node.Health.GetFiringPlayerId(), true, hitsSelf, point, rotation, Vector3.up, cubeAlive, targetIsAlly,
                       shooterIsAlly, false, null, 0, firstHitOnTarget, false);

        Crew effects = node.Effects;

        // Player hits choose between two effects by whether the block at the hit point is still
        // alive. Bases and towers share one effect, and other types play none.
        switch (targetType)
        {
            case TargetType.Player:
                {
                    if (cubeAlive)
                    {
                        effects.GetHitEnvironment().Dispatch(ref hitInfo);
                    }
                    else
                    {
                        effects.GetHitEnemy().Dispatch(ref hitInfo);
                    }

                    break;
                }

            case TargetType.TeamBase:
            case TargetType.FusionTower:
                {
                    effects.GetHitProtonium().Dispatch(ref hitInfo);
                    break;
                }
        }
    }

    void PlayImpactEffect(ref HitPoint hit, Quaternion rotation, TargetType targetType, PlayerNode5 node, bool playEffect)
    {
        HitInfo hitInfo = new HitInfo(targetType, node.Input.itemDescriptor, node.Health.GetFiringPlayerId(), true, false, hit.point, rotation,
                      Vector3.up, false, false, false, false, null, 0, playEffect, false);

        Crew effects = node.Effects;

        // Player impacts play the ally effect only when a self or ally flag is set, and bases and
        // towers only with the ally-structure flag. Shields and environment always play their own
        // effect.
        switch (targetType)
        {
            case TargetType.Player:
                {
                    if (hit.HitsSelf || hit.HitsAlly || hit.HitsAllyStructure)
                    {
                        effects.GetHitAlly().Dispatch(ref hitInfo);
                    }

                    break;
                }

            case TargetType.TeamBase:
            case TargetType.FusionTower:
                {
                    if (hit.HitsAllyStructure)
                    {
                        effects.GetHitAlly().Dispatch(ref hitInfo);
                    }

                    break;
                }

            case TargetType.FusionShield:
                {
                    effects.GetHitShield().Dispatch(ref hitInfo);

                    break;
                }

            case TargetType.Environment:
                {
                    effects.GetHitEnemySplash().Dispatch(ref hitInfo);

                    break;
                }
        }
    }
#pragma warning restore 0169
}
