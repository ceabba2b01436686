/*
 * Each tick, queries every PlayerNode5 and traces one ray for each node whose transform is active,
 * that is switched on and has not yet hit. The ray runs from the node's network start position to
 * its end position. Found hits are stored in the node's stats and announced. The first hit decides
 * which effect events fire, the transform moves to that hit point, and the node is flagged so
 * later ticks skip it. Hits on a targetable body that is not an ally, self or ally structure send
 * cube-hit effects; every other hit goes through miss handling, which sends shield, splash or ally
 * effects and runs a FireMissCommand.
 */
using System;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.ECS;
using Svelto.ECS.Extensions.Unity;
using Svelto.Tasks;
using Svelto.Tasks.ExecutionOrder;
using UnityEngine;

/// <summary>
/// ECS node with an id, grouping an ActorInput, a ProjectileVelocity and a cyi.
/// </summary>
internal sealed class TargetNode2 : Svelto.ECS.NodeWithID
{
    public ActorInput Owner;

    public ProjectileVelocity Profile;

    public cyi Tracker;
}

/// <summary>
/// ECS node with an id, grouping the health, effects, input, motion, damage, audio, timer, ammo,
/// definition, targeting and animation components of one entity.
/// </summary>
internal sealed class WeaponNode2 : Svelto.ECS.NodeWithID
{
    public HealthComponent Body;

    public Crew Events;

    public ActorInput Owner;

    public ProjectileMotion Weapon;

    public DamageStats Ammunition;

    public AudioView Targeting;

    public LaunchTimer Faction;

    public AudioComponent4 Health;

    public AmmoComponent Sensor;

    public WeaponDefinition Aim;

    public EffectsComponent Emitter;

    public TargetingComponent Trigger;

    public AnimationView Launcher;
}

internal sealed class WeaponTargetingEngine2 : Svelto.ECS.IEngine, Svelto.ECS.IQueryableNodeEngine, IInjectionListener, Svelto.Ticker.ITickable
{
    [Svelto.IoC.Inject]
    internal TargetHandlerRegistry ProjectileLookup
    {
        get { return projectileLookup; }
        private set { projectileLookup = value; }
    }

    [Svelto.IoC.Inject]
    internal RigidbodyLocator RigidbodyProvider
    {
        get { return rigidbodyProvider; }
        private set { rigidbodyProvider = value; }
    }

    [Svelto.IoC.Inject]
    internal TargetRegistry CollisionFilter
    {
        get { return collisionFilter; }
        private set { collisionFilter = value; }
    }

    [Svelto.IoC.Inject]
    internal TargetLinkIndex TargetResolver
    {
        get { return targetResolver; }
        private set { targetResolver = value; }
    }

    [Svelto.IoC.Inject]
    internal TargetingService TeamRelations
    {
        get { return teamRelations; }
        private set { teamRelations = value; }
    }

    [Svelto.IoC.Inject]
    internal CubeSpreader ShotGateway
    {
        get { return shotGateway; }
        private set { shotGateway = value; }
    }

    [Svelto.IoC.Inject]
    internal IPlayerValidator HitBoxResolver
    {
        get { return hitBoxResolver; }
        private set { hitBoxResolver = value; }
    }

    [Svelto.IoC.Inject]
    internal CommandBuilder ObjectBuilder
    {
        get { return objectBuilder; }
        private set { objectBuilder = value; }
    }

    [Svelto.IoC.Inject]
    internal FrameTimer DamageProfile
    {
        get { return damageProfile; }
        private set { damageProfile = value; }
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        // Built here because ObjectBuilder only becomes available after injection, not in the
        // constructor.
        fireMissCommand = ObjectBuilder.Build<FireMissCommand>();
    }

    Svelto.ECS.IEngineNodeDB GetNodesDB()
    {
        return nodesDb;
    }

    public Svelto.ECS.IEngineNodeDB nodesDB
    {
        set { nodesDb = value; }
    }

    public void Tick(float dt)
    {
        Svelto.DataStructures.FasterReadOnlyListCast<Svelto.ECS.INode, PlayerNode5> nodesOfType = GetNodesDB().QueryNodes<PlayerNode5>();
        for (int i = 0; i < nodesOfType.Count; i++)
        {
            ProcessNode(nodesOfType[i]);
        }
    }

    private void ProcessNode(PlayerNode5 node)
    {
        // Once SetHasHit(true) is called, the node is not traced again while that flag stays set.
        if (node.HealthData.T.gameObject.activeInHierarchy && node.Collision.GetIsOn() && !node.Sound.GetHasHit())
        {
            TraceFromNode(node);
        }
    }

    private void TraceFromNode(PlayerNode5 node)
    {
        NetworkData networkData = node.Network;
        ApplyTrace(networkData.GetStartPosition(), networkData.GetEndPosition(), node);
    }

    private void ApplyTrace(Vector3 origin, Vector3 destination, PlayerNode5 node)
    {
        HitPoint[] targets;
        int count;
        bool valid = TryFindTargets(node, out targets, out count);
        if (valid)
        {
            node.Stats.SetHits(targets);
            node.Stats.SetHitCount(count);
            DispatchTargetsFound(node);
            HandleHit(node, targets[0]);
            node.HealthData.T.position = targets[0].point;
            node.Sound.SetHasHit(true);
        }
    }

    private bool TryFindTargets(PlayerNode5 node, out HitPoint[] targets, out int count)
    {
        Vector3 vector = node.Network.GetStartPosition();
        Vector3 vector2 = node.Network.GetEndPosition();
        Vector3 direction;
        float distance;
        TargetRaycaster.TargetRay bddCylinder = BuildRay(vector, vector2, out direction, out distance);
        TargetRaycaster.TargetQuery bddEnvironment;
        bddEnvironment = new TargetRaycaster.TargetQuery();
        bddEnvironment.IdResolver = CollisionFilter;
        bddEnvironment.TeamChecker = TeamRelations;
        bddEnvironment.IdMapper = TargetResolver;
        bddEnvironment.ItemCatalog = ProjectileLookup;
        // Local-team shooters query with SecondaryTag and others with PrimaryTag, so the raycaster
        // can tell the sides apart.
        bddEnvironment.Tag = node.Health.IsOnLocalTeam() ? TargetRaycaster.SecondaryTag : TargetRaycaster.PrimaryTag;
        bddEnvironment.Team = node.Health.GetOwnerPlayerId();
        bddEnvironment.SkipShields = node.Health.__n9bea847788131185a4183c9c();
        // The buffer and the limit passed below both come from GetMaxHits, so count cannot exceed
        // the array length.
        targets = new HitPoint[node.Stats.GetMaxHits()];
        return TargetRaycaster.FindTarget(ref bddCylinder, ref bddEnvironment, targets, out count, node.Stats.GetMaxHits());
    }

    private TargetRaycaster.TargetRay BuildRay(Vector3 start, Vector3 end, out Vector3 direction, out float distance)
    {
        // Example: start (0,0,0), end (0,0,10) gives distance 10 and direction (0,0,1); if start
        // equals end, distance is 0 and the division gives non-finite components.
        direction = end - start;
        distance = direction.magnitude;
        direction = direction / distance;

        TargetRaycaster.TargetRay bddCylinder;
        bddCylinder = new TargetRaycaster.TargetRay();
        bddCylinder.Origin = start;
        bddCylinder.Direction = direction;
        bddCylinder.MaxDistance = distance;
        return bddCylinder;
    }

    private void DispatchTargetsFound(PlayerNode5 node)
    {
        ShieldData stats = node.Stats;
        // The id is copied to a local because the dispatcher takes it by ref.
        int iD = node.ID;
        stats.HitsChanged().Dispatch(ref iD);
    }

    private void HandleHit(PlayerNode5 node, HitPoint target)
    {
        TargetType targetType;
        AudioView health = node.Health;
        // Nothing is dispatched unless this check on node.Health passes.
        if (health.__n40a9190bf12b72eadee5f11f())
        {
            targetType = target.targetType;

            // Stays true unless the target is targetable, has a rigidbody and is none of ally,
            // self or ally structure; ally hits therefore still run the miss path.
            bool reportMiss = true;
            if (LayerTargetMapper.IsTargetable(targetType))
            {
                Rigidbody rigidbody = RigidbodyProvider.GetRigidbody(targetType, target.targetId);
                if (rigidbody != null)
                {
                    int targetId = TargetResolver.GetValue(targetType, target.targetId);
                    bool targetTeamMatch = TeamRelations.IsMe(targetType, targetId);
                    bool ownerTeamMatch = TeamRelations.IsMe(TargetType.Player, health.GetOwnerPlayerId());
                    Quaternion rotation = Quaternion.LookRotation(target.normal);
                    if (!target.HitsAlly && !target.HitsSelf && !target.HitsAllyStructure)
                    {
                        reportMiss = false;
                        CubeWorld entityDescriptor = ProjectileLookup.Get(targetType, target.targetId);
                        // Reads the block at the hit coordinates of the target's cube world; a
                        // missing block or one with zero health counts as not alive.
                        Block block = CubeFaceHelper.GetCubeAtPosition(target.kgl.Coordinates, entityDescriptor);
                        bool blockAlive = IsBlockAlive(block);
                        DispatchCubeHit(target.point, rotation, blockAlive, target.HitsSelf, targetType, node, targetTeamMatch, ownerTeamMatch);
                    }
                    else if (target.HitsAlly)
                    {
                        HitInfo hitInfo = new HitInfo(node.Appearance.GetHitCount(), targetType, node.Input.itemDescriptor, node.Health.IsOnLocalTeam(), true, false, target.point, rotation, Vector3.up, false, targetTeamMatch, ownerTeamMatch, false, null, false);
                        bool isOwned = true;
                        MachineEntityNode2 machineNode;
                        // With no MachineEntityNode2 for the target id, the hit is treated as
                        // owned.
                        if (GetNodesDB().QueryNode<MachineEntityNode2>(target.targetId, out machineNode))
                        {
                            isOwned = machineNode.ownership.GetFlag();
                        }
                        // The secondary impact fires only if HitBoxResolver reports ammo for the
                        // target as a player and the target is owned.
                        if (HitBoxResolver.HasAmmo(TargetType.Player, target.targetId) && isOwned)
                        {
                            node.Effects.GetHitSecondaryImpact().Dispatch(ref hitInfo);
                        }
                    }
                }
            }
            if (reportMiss)
            {
                Quaternion rotation2 = Quaternion.LookRotation(target.normal);
                DispatchHitWithoutBeam(ref target, rotation2, targetType, node);
                // Fills the shared WeaponShotState with the shooter, item, hit point, normal, an
                // own-side flag and the elapsed time, then injects it into the command; the same
                // state object is reused for every miss.
                shotState.Configure(node.Health.GetPlayerId(), node.Input.itemDescriptor, target.point, target.normal, true, target.HitsSelf || target.HitsAllyStructure || target.HitsAlly, DamageProfile.GetElapsedSeconds(), targetType);
                fireMissCommand.Inject(shotState).Execute();
            }
        }
    }

    private bool IsBlockAlive(Block block)
    {
        return block != null && block.health > 0;
    }

    private void DispatchCubeHit(Vector3 position, Quaternion rotation, bool blockAlive, bool dontUseCriticalHitMultiplier, TargetType targetType, PlayerNode5 node, bool targetTeamMatch, bool ownerTeamMatch)
    {
        // dontUseCriticalHitMultiplier receives target.HitsSelf, which is false on this path
        // because the caller requires it to be false.
        HitInfo hitInfo = new HitInfo(targetType, node.Input.itemDescriptor, node.Health.IsOnLocalTeam(), true, dontUseCriticalHitMultiplier, position, rotation, Vector3.up, blockAlive, targetTeamMatch, ownerTeamMatch, false, null, 0, true, false);
        Crew effects = node.Effects;
        // Players send the environment event when the block survives and the enemy event
        // otherwise; base and fusion tower hits send the protonium event; other types send
        // nothing.
        switch (targetType)
        {
            case TargetType.Player:
                if (blockAlive)
                {
                    effects.GetHitEnvironment().Dispatch(ref hitInfo);
                }
                else
                {
                    effects.GetHitEnemy().Dispatch(ref hitInfo);
                }
                break;
            case TargetType.TeamBase:
            case TargetType.FusionTower:
                effects.GetHitProtonium().Dispatch(ref hitInfo);
                break;
        }
    }

    private void DispatchHitWithoutBeam(ref HitPoint target, Quaternion rotation, TargetType targetType, PlayerNode5 node)
    {
        HitInfo hitInfo = new HitInfo(targetType, node.Input.itemDescriptor, node.Health.IsOnLocalTeam(), true, false, target.point, rotation, Vector3.up, false, false, false, false, null, 0, true, false);
        Crew effects = node.Effects;
        // Shields always send the shield event and environment hits the splash event; players and
        // structures send the ally event only when an own-side flag is set, and nothing otherwise.
        switch (targetType)
        {
            case TargetType.Player:
                if (target.HitsSelf || target.HitsAlly || target.HitsAllyStructure)
                {
                    effects.GetHitAlly().Dispatch(ref hitInfo);
                }
                break;
            case TargetType.TeamBase:
            case TargetType.FusionTower:
                if (target.HitsAllyStructure)
                {
                    effects.GetHitAlly().Dispatch(ref hitInfo);
                }
                break;
            case TargetType.FusionShield:
                effects.GetHitShield().Dispatch(ref hitInfo);
                break;
            case TargetType.Environment:
                effects.GetHitEnemySplash().Dispatch(ref hitInfo);
                break;
        }
    }

    private FireMissCommand fireMissCommand;

    /// <summary>
    /// One instance is reused across all misses and overwritten by Configure each time.
    /// </summary>
    private WeaponShotState shotState = new WeaponShotState();

    private TargetHandlerRegistry projectileLookup;

    private RigidbodyLocator rigidbodyProvider;

    private TargetRegistry collisionFilter;

    private TargetLinkIndex targetResolver;

    private TargetingService teamRelations;

    private CubeSpreader shotGateway;

    private IPlayerValidator hitBoxResolver;

    private CommandBuilder objectBuilder;

    private FrameTimer damageProfile;

    private Svelto.ECS.IEngineNodeDB nodesDb;
}
