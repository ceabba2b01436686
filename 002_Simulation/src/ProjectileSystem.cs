/*
 * Simulates ballistic projectiles each tick. Add gives each projectile node a target query. Tick
 * refreshes that query from the owner and moves each active projectile along a gravity arc. A
 * raycast sweep spanning one frame before and after the current time detects hits. On a hit by a
 * locally owned weapon, targets are gathered in a radius that grows with flight time, damage is
 * spread over their blocks, and a shot message per target type or a miss command is sent before
 * hit events are dispatched. Projectiles end by being switched off; only Remove takes them out of
 * the dictionaries.
 */
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

internal sealed class ProjectileSystem : INodesEngine, INodeEngine<INode>, IInjectionListener, ITickable
{
    private FireMissCommand _fireMissCommand;
    private FireWeaponAtPlayerCommand _fireAtPlayerCommand;
    private FireWeaponAtBaseCommand _fireAtBaseCommand;
    private FireTowerCommand _fireAtTowerCommand;
    private Vector3 _gravity;
    /// <summary>
    /// Set by SpreadDamage for each block it visits and reset at the start of ApplyHit, so
    /// DispatchHitEvents sees only a block from the current hit.
    /// </summary>
    private Block _lastHitBlock;
    /// <summary>
    /// These two objects are reused for every shot and reconfigured before a command consumes them.
    /// </summary>
    private WeaponShotState _shotState = new WeaponShotState();
    private ShotMessage _shotMessage = new ShotMessage();
    private Dictionary<int, ProjectileNode2> _projectiles = new Dictionary<int, ProjectileNode2>();
    private Dictionary<int, TargetRaycaster.TargetQuery> _targetQueries = new Dictionary<int, TargetRaycaster.TargetQuery>();
    /// <summary>
    /// Shared scratch list for ProcessBuckets, SpreadDamage and SendHit. It is cleared for each
    /// target type, so it only holds hits of the type being processed.
    /// </summary>
    private List<HitTarget> _hitTargets = new List<HitTarget>(30);
    private Dictionary<Block, int> _spreadResults = new Dictionary<Block, int>(30);

    public ProjectileSystem()
    {
        // Gravity is copied once here, so later changes to Physics.gravity do not affect
        // trajectories.
        _gravity = Physics.gravity;
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        // Builder arrives by property injection, so the commands can be built here but not in the
        // constructor.
        _fireAtPlayerCommand = Builder.Build<FireWeaponAtPlayerCommand>();
        _fireAtBaseCommand = Builder.Build<FireWeaponAtBaseCommand>();
        _fireAtTowerCommand = Builder.Build<FireTowerCommand>();
        _fireMissCommand = Builder.Build<FireMissCommand>();
    }

    [Inject]
    internal TargetHandlerRegistry Tracker { get; private set; }

    [Inject]
    internal TargetRegistry Collisions { get; private set; }

    [Inject]
    internal TargetLinkIndex Scanner { get; private set; }

    [Inject]
    internal TargetingService Occluders { get; private set; }

    [Inject]
    internal CubeSpreader Collector { get; private set; }

    [Inject]
    internal CommandBuilder Builder { get; private set; }

    [Inject]
    internal GameObjectPool ViewPool { get; private set; }

    [Inject]
    internal RigidbodyLocator Targets { get; private set; }

    [Inject]
    internal FrameTimer Ammo { get; private set; }

    public System.Type[] AcceptedNodes()
    {
        return new[] { typeof(ProjectileNode2) };
    }

    public void Add(INode node)
    {
        if (node is ProjectileNode2)
        {
            var projectileNode = node as ProjectileNode2;
            // Dictionary.Add throws on a duplicate ID, so a node must not be added twice without a
            // Remove in between.
            _projectiles.Add(projectileNode.ID, projectileNode);

            // The view starts hidden, and UpdateProjectile ignores a projectile until its
            // GameObject is active in the hierarchy.
            projectileNode.transformComponent.T.gameObject.SetActive(false);

            AudioView owner = projectileNode.weaponOwner;
            var targetQuery = new TargetRaycaster.TargetQuery();
            targetQuery.IdResolver = Collisions;
            targetQuery.TeamChecker = Occluders;
            targetQuery.IdMapper = Scanner;
            targetQuery.ItemCatalog = Tracker;
            targetQuery.Tag = owner.IsOnSecondaryTeam() ? TargetRaycaster.SecondaryTag : TargetRaycaster.PrimaryTag;
            targetQuery.Team = owner.GetTeam();
            targetQuery.SkipShields = owner.SkipsShields();
            _targetQueries.Add(projectileNode.ID, targetQuery);
        }
    }

    public void Remove(INode node)
    {
        if (node is ProjectileNode2)
        {
            var projectileNode = node as ProjectileNode2;
            var id = projectileNode.ID;
            _projectiles.Remove(id);
            _targetQueries.Remove(id);
        }
    }

    public void Tick(float deltaSec)
    {
        // Add and Remove must not run during this loop, because changing a Dictionary while it is
        // enumerated makes the next MoveNext throw.
        var projectileIt = _projectiles.GetEnumerator();

        while (projectileIt.MoveNext())
        {
            var projectileNode = projectileIt.Current.Value;
            var targetQuery = _targetQueries[projectileIt.Current.Key];

            // Team, shield skipping and tag are read again from the owner on every tick, so the
            // query follows the owner's current state rather than the values captured in Add.
            int team = projectileNode.weaponOwner.GetTeam();
            bool skipShields = projectileNode.weaponOwner.SkipsShields();
            string tag = projectileNode.weaponOwner.IsOnSecondaryTeam() ? TargetRaycaster.SecondaryTag : TargetRaycaster.PrimaryTag;
            targetQuery.Configure(team, skipShields, tag);

            UpdateProjectile(projectileIt.Current.Value, ref targetQuery);
        }
    }

    private void DispatchHitEvents(ProjectileNode2 projectileNode, HitPoint hit, bool isOnSecondaryTeam, bool hasHitTargets, Block lastBlock, bool isSplash)
    {
        AudioView owner = projectileNode.weaponOwner;
        Crew hitEvents = projectileNode.hitEventsComponent;
        bool isPredicted = owner.IsPredicted();
        Vector3 hitPoint = hit.point;
        Vector3 hitNormal = hit.normal;
        Quaternion hitRotation = GetHitRotation(hit.normal);
        bool hitShield = hit.hitShield;
        TargetType targetType = hit.targetType;

        var hitInfo = new HitInfo(targetType, projectileNode.itemDescriptorComponent.itemDescriptor, owner.IsOnSecondaryTeam(), true,
            hit.hitShield, hitPoint, hitRotation, hitNormal, false, isSplash, isPredicted, false, null, 0, true, false);

        // A shield hit with no targets reports only the shield event. A target hit reports
        // HitEnemy, and an unshielded target hit also reports a second HitEnemy if the last block
        // survived, or cube destroyed otherwise. No targets means a miss.
        if (hitShield && !hasHitTargets)
        {
            hitEvents.GetHitShield().Dispatch(ref hitInfo);
            return;
        }

        if (hasHitTargets)
        {
            hitEvents.GetHitEnemy().Dispatch(ref hitInfo);
            if (!hitShield)
            {
                if (IsBlockAlive(lastBlock))
                    hitEvents.GetHitEnemy().Dispatch(ref hitInfo);
                else
                    hitEvents.GetCubeDestroyedDispatcher().Dispatch(ref hitInfo);
            }
        }
        else
        {
            hitEvents.GetMissDispatcher().Dispatch(ref hitInfo);
        }

        // Unprotected bases and towers get the protonium event and stop there, so the fusion
        // shield event only follows other target types.
        if ((targetType == TargetType.TeamBase || targetType == TargetType.FusionTower) && !hit.isBaseProtected)
        {
            hitEvents.GetHitProtonium().Dispatch(ref hitInfo);
            return;
        }

        if (targetType == TargetType.FusionShield)
            hitEvents.GetHitFusionShield().Dispatch(ref hitInfo);
    }

    private void UpdateProjectile(ProjectileNode2 projectileNode, ref TargetRaycaster.TargetQuery targetQuery)
    {
        Transform projectileTransform = projectileNode.transformComponent.T;
        if (!projectileTransform.gameObject.activeInHierarchy || !projectileNode.ammoComponent.GetIsOn())
            return;

        ProjectileMotion motion = projectileNode.motionComponent;
        LaunchTimer launchTimer = projectileNode.launchTimerComponent;
        AudioView owner = projectileNode.weaponOwner;
        AmmoComponent ammo = projectileNode.ammoComponent;
        AudioComponent4 range = projectileNode.rangeComponent;

        // Measured from the stored start position, so this is straight-line displacement from the
        // launch point, not path length along the arc.
        float travelledDistance = Vector3.Distance(motion.GetTargetPosition(), projectileTransform.position);
        float elapsedTime = Time.timeSinceLevelLoad - launchTimer.launchTime;

        // A one-time correction that moves the start position by the owner's velocity over the
        // time flown so far. For example, 0.1 s at an owner velocity of (10,0,0) shifts the start
        // by 1 unit along x.
        if (ammo.GetIsLocked())
        {
            ammo.SetIsLocked(false);
            Vector3 ownerVelocity = Targets.GetRigidbody(TargetType.Player, owner.GetOwnerId()).velocity;
            motion.SetTargetPosition(motion.GetTargetPosition() + elapsedTime * ownerVelocity);
        }

        // Exceeding either the maximum range or the lifetime switches the projectile off without a
        // hit.
        if (travelledDistance > range.maxRange || elapsedTime > launchTimer.GetLifetime())
        {
            DestroyProjectile(projectileNode);
            return;
        }

        // The position is only advanced when there is no hit, because TryHit has already moved the
        // transform to the hit point.
        if (!CheckCollision(elapsedTime, projectileNode, ref targetQuery))
            projectileTransform.position = ComputePosition(elapsedTime, motion.GetTargetPosition(), motion.GetVelocity());
    }

    /// <summary>
    /// Standard ballistic position p0 + v·t + ½·g·t². For example, v=(0,10,0), g=(0,-9.81,0) and
    /// t=1 give p0 + (0,5.095,0).
    /// </summary>
    private Vector3 ComputePosition(float time, Vector3 startPosition, Vector3 startVelocity)
    {
        Vector3 linearOffset = startVelocity * time;
        Vector3 gravityOffset = 0.5f * _gravity * time * time;
        return startPosition + linearOffset + gravityOffset;
    }

    private bool CheckCollision(float elapsedTime, ProjectileNode2 projectileNode, ref TargetRaycaster.TargetQuery targetQuery)
    {
        ProjectileMotion motion = projectileNode.motionComponent;
        LaunchTimer launchTimer = projectileNode.launchTimerComponent;

        // The sweep spans one frame back to one frame ahead. With elapsed 0.5 and deltaTime 0.02,
        // the rays start at the 0.48 position and end at the 0.52 position.
        float rearTime = elapsedTime - Time.deltaTime;
        float frontTime = elapsedTime - Time.deltaTime;
        // Time.timeSinceLevelLoad does not change within a frame, so this equals elapsedTime plus
        // deltaTime.
        float nextTime = Time.timeSinceLevelLoad - launchTimer.launchTime + Time.deltaTime;

        Vector3 rearPosition = ComputePosition(rearTime, motion.GetTargetPosition(), motion.GetVelocity());
        Vector3 frontPosition = ComputePosition(frontTime, motion.GetTargetPosition(), motion.GetVelocity());
        Vector3 nextPosition = ComputePosition(nextTime, motion.GetTargetPosition(), motion.GetVelocity());

        return TryHit(rearPosition, frontPosition, nextPosition, projectileNode, ref targetQuery, elapsedTime);
    }

    private bool TryHit(Vector3 rearPosition, Vector3 frontPosition, Vector3 nextPosition, ProjectileNode2 projectileNode, ref TargetRaycaster.TargetQuery targetQuery, float elapsedTime)
    {
        TargetRaycaster.TargetQuery query = targetQuery;
        Vector3 direction;
        float distance;

        // The hit starts at the ray origin, with a normal pointing against the travel direction.
        TargetRaycaster.TargetRay rearRay = CreateRay(rearPosition, nextPosition, out direction, out distance);
        var hit = new HitPoint();
        hit.point = rearPosition;
        hit.normal = -direction;
        TargetRaycaster.TargetRay frontRay = CreateRay(frontPosition, nextPosition, out direction, out distance);

        if (!TargetRaycaster.FindTarget(ref rearRay, ref frontRay, ref query, ref hit))
            return false;

        ApplyHit(projectileNode, hit, elapsedTime);
        // The projectile is snapped to the hit point and switched off. Returning true keeps
        // UpdateProjectile from moving it again.
        projectileNode.transformComponent.T.position = hit.point;
        DestroyProjectile(projectileNode);
        return true;
    }

    private void ApplyHit(ProjectileNode2 projectileNode, HitPoint hit, float elapsedTime)
    {
        // Only the owning client applies damage and sends shot commands. Other clients still stop
        // the projectile at the hit in TryHit.
        if (!projectileNode.weaponOwner.IsLocallyOwned())
            return;

        DamageCurve damageCurve = projectileNode.damageCurveComponent;
        DamageStats damageStats = projectileNode.damageStatsComponent;
        AudioView owner = projectileNode.weaponOwner;

        // Progress rises linearly from 0 to 1 over the falloff time. For example, falloffTime 2
        // and elapsed 0.5 give 1 − 0.75 = 0.25; with a min factor of 0.4 the radius factor is 0.4
        // + 0.6·0.25 = 0.55 of the base radius. After the falloff time, or when the falloff time
        // is zero, the full radius applies.
        float falloffProgress = 1f;
        float falloffTime = damageCurve.GetFalloffTime();
        if (falloffTime > 0f && elapsedTime < falloffTime)
            falloffProgress = 1f - Mathf.Clamp01((falloffTime - elapsedTime) / falloffTime);

        float radiusFactor = damageCurve.GetMinFactor() + (1f - damageCurve.GetMinFactor()) * falloffProgress;
        float radius = damageCurve.GetRadius() * radiusFactor;
        TargetType targetType = hit.targetType;

        _lastHitBlock = null;
        WeaponTargeting.TargetBuckets buckets = CollectTargets(projectileNode, damageStats.GetDamage(), radius, ref hit);
        bool hitPlayers = ProcessBuckets(projectileNode, ref hit, buckets.playerBuckets, TargetType.Player);
        bool hitBases = ProcessBuckets(projectileNode, ref hit, buckets.teamBaseBuckets, TargetType.TeamBase);
        bool hitTowers = ProcessBuckets(projectileNode, ref hit, buckets.fusionTowerBuckets, TargetType.FusionTower);

        // A miss command is sent only when no player, base or tower bucket produced hits.
        if (!hitPlayers && !hitBases && !hitTowers)
        {
            _shotState.Configure(owner.GetOwnerId(), projectileNode.itemDescriptorComponent.itemDescriptor, hit.point, hit.normal,
                true, hit.hitShield, Ammo.GetElapsedSeconds(), targetType);
            _fireMissCommand.Inject(_shotState).Execute();
        }

        DispatchHitEvents(projectileNode, hit, owner.IsOnSecondaryTeam(), hitPlayers || hitBases || hitTowers, _lastHitBlock, false);
    }

    private bool ProcessBuckets(ProjectileNode2 projectileNode, ref HitPoint hit, Dictionary<int, FasterList<Block>> buckets, TargetType targetType)
    {
        // Cleared per target type, so the later SendHit for this type only sends this type's hits.
        _hitTargets.Clear();
        if (buckets.Count > 0)
            CollectHits(buckets, projectileNode);

        if (_hitTargets.Count == 0)
            return false;

        SendHit(targetType, ref hit, projectileNode);
        return true;
    }

    private Quaternion GetHitRotation(Vector3 normal)
    {
        Quaternion rotation = Quaternion.identity;
        // Builds a rotation whose up axis is the normal. For example, normal (1,0,0) gives a
        // forward of (0,0,1). A normal exactly equal to up uses identity, because its cross
        // product with up would be zero.
        if (normal != Vector3.up)
        {
            Vector3 tangent = Vector3.Cross(normal, Vector3.up);
            rotation = Quaternion.LookRotation(tangent, normal);
        }
        return rotation;
    }

    private void SendHit(TargetType targetType, ref HitPoint hit, ProjectileNode2 projectileNode)
    {
        if (_hitTargets.Count == 0)
            return;

        // The hit point is sent as an offset from the first hit target's cube world position, not
        // as a world position.
        Rigidbody targetBody = Targets.GetRigidbody(targetType, _hitTargets[0].targetId);
        Vector3 cubePosition = GridConversion.GetWorldPositionFromBody(_hitTargets[0].gridPosition, targetBody, targetType);
        Vector3 hitOffset = hit.point - cubePosition;

        _shotMessage.Initialize(projectileNode.weaponOwner.GetOwnerId(), hitOffset, hit.normal,
            projectileNode.itemDescriptorComponent.itemDescriptor, _hitTargets, Ammo.GetElapsedSeconds(), 0);
        SendShotMessage(targetType, _shotMessage);
    }

    private WeaponTargeting.TargetBuckets CollectTargets(ProjectileNode2 projectileNode, int damage, float radius, ref HitPoint hit)
    {
        var shotParams = new WeaponTargeting.ShotParams();
        shotParams.origin = hit.point;
        shotParams.radius = radius;
        shotParams.direction = projectileNode.transformComponent.T.forward;
        shotParams.rayCount = projectileNode.spreadComponent.additionalHits;
        shotParams.spreadAngle = projectileNode.spreadComponent.coneAngle;

        var context = new WeaponTargeting.TargetContext();
        context.idLookup = Collisions;
        context.rigidbodies = Targets;
        context.grids = Tracker;
        context.indexMap = Scanner;
        context.layerMap = Occluders;
        context.ignoredLayer = projectileNode.weaponOwner.GetIgnoredLayer();

        return WeaponTargeting.Resolve(ref shotParams, ref context, ref hit);
    }

    private void CollectHits(Dictionary<int, FasterList<Block>> buckets, ProjectileNode2 projectileNode)
    {
        foreach (KeyValuePair<int, FasterList<Block>> bucket in buckets)
            SpreadDamage(bucket.Value, bucket.Key, projectileNode.damageStatsComponent);
    }

    private void SpreadDamage(FasterList<Block> blocks, int targetId, DamageStats damageStats)
    {
        _spreadResults.Clear();
        // Iterates backwards, so afterwards _lastHitBlock is this bucket's first block.
        for (int i = blocks.Count - 1; i >= 0; i--)
        {
            Block block = blocks[i];
            _lastHitBlock = block;
            // Scaled damage is split evenly and rounded up. For example, multiplier 2, boost 1,
            // damage 90 and 4 blocks give 45 per block.
            int blockDamage = Mathf.CeilToInt(damageStats.GetDamageMultiplier() * damageStats.GetDamageBoost() * damageStats.GetDamage() / blocks.Count);
            Collector.CalculateSpread(block, blockDamage, damageStats, ref _spreadResults);
        }

        if (_spreadResults.Count > 0)
            Collector.BuildSpreadResults(targetId, _spreadResults, ref _hitTargets);
    }

    private bool IsBlockAlive(Block block)
    {
        return block != null && block.health > 0;
    }

    /// <summary>
    /// The direction is normalised and the segment length becomes the ray's maximum distance.
    /// </summary>
    private TargetRaycaster.TargetRay CreateRay(Vector3 from, Vector3 to, out Vector3 direction, out float distance)
    {
        direction = to - from;
        distance = direction.magnitude;
        direction = direction / distance;

        var ray = new TargetRaycaster.TargetRay();
        ray.Origin = from;
        ray.Direction = direction;
        ray.MaxDistance = distance;
        return ray;
    }

    private void DestroyProjectile(ProjectileNode2 projectileNode)
    {
        int projectileId = projectileNode.ID;
        // The projectile stays in both dictionaries until Remove is called. The switched-off flag
        // makes UpdateProjectile skip it from now on.
        projectileNode.ammoComponent.GetOnToggled().Dispatch(ref projectileId);
        projectileNode.ammoComponent.SetIsOn(false);
    }

    private void SendShotMessage(TargetType targetType, ShotMessage message)
    {
        // Target types other than player, team base and fusion tower send no message.
        if (targetType == TargetType.Player)
            _fireAtPlayerCommand.Inject(message).Execute();
        else if (targetType == TargetType.TeamBase)
            _fireAtBaseCommand.Inject(message).Execute();
        else if (targetType == TargetType.FusionTower)
            _fireAtTowerCommand.Inject(message).Execute();
    }

    internal struct HitRecord
    {
        public Block block;
        public int targetId;
        public int damage;
    }
}
