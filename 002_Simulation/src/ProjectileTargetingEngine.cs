/*
 * Moves launched projectiles along a straight path each tick and resolves what they strike. Tick
 * walks the weapon nodes that have a target query built in Add. It places each projectile at its
 * launch point plus velocity times the time since launch. It tests the segment from one frame
 * before to one frame after that moment, first with a sphere overlap against nearby vehicles and
 * then with a raycast. A hit or miss becomes splash or cube-spread damage messages sent through
 * commands, plus effect events on the node, and the projectile is switched off and queued in
 * deactivateList. The hit list, spread map, shot message and shot state are shared buffers reused
 * by every send.
 */
using System;
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

internal sealed class ProjectileTargetingEngine
  : IEngine
  , INodesEngine
  , IQueryableNodeEngine
  , IInjectionListener
  , INodeEngine<INode>
  , ITickable
  , ITickableBase
{
  internal struct TargetSlot
  {
    public Block Target;
    public int Slot;
    public int Count;
  }

  /// <summary>
  /// Commands built in OnDependenciesInjected; each Inject and Execute pair sends one shot or miss
  /// message.
  /// </summary>
  private FireMissCommand fireMissCommand;
  private FireWeaponAtPlayerCommand fireWeaponAtPlayerCommand;
  private FireWeaponAtBaseCommand fireWeaponAtBaseCommand;
  private FireTowerCommand fireTowerCommand;

  /// <summary>
  /// Rigidbodies already examined in the current overlap pass, so a vehicle with several colliders
  /// inside the sphere is tested once. Cleared at the start of each processRigidBody.
  /// </summary>
  private HashSet<Rigidbody> _attackTargetsCache = new HashSet<Rigidbody>();

  /// <summary>
  /// Single instance refilled for every miss before it goes to the miss command, so its contents
  /// hold only until the next send.
  /// </summary>
  private WeaponShotState _shotState = new WeaponShotState();

  /// <summary>
  /// Single instance refilled for every direct or splash shot before it goes to a fire command.
  /// </summary>
  private ShotMessage _shotMessage = new ShotMessage();

  /// <summary>
  /// IDs of projectiles switched off during the current tick. It is cleared at the start of every
  /// Tick, and CleanDeactivatedObject hides the objects listed in it.
  /// </summary>
  private FasterList<int> deactivateList = new FasterList<int>();

  /// <summary>
  /// One target query per weapon node ID, built in Add and dropped in Remove; Tick skips nodes
  /// without an entry.
  /// </summary>
  private Dictionary<int, TargetRaycaster.TargetQuery> _targetQueries =
    new Dictionary<int, TargetRaycaster.TargetQuery>();

  /// <summary>
  /// Scratch map from block to spread damage, built for one target at a time in
  /// CollectSplashTargetsForPlayer and cleared before each target.
  /// </summary>
  private Dictionary<Block, int> _spreadMap = new Dictionary<Block, int>(30);

  /// <summary>
  /// Shared result list filled by GetPrefabs and by the splash path. Each clear overwrites it, so
  /// every caller sends it before another hit is processed.
  /// </summary>
  private List<HitTarget> _hitTargets = new List<HitTarget>(20);

  /// <summary>
  /// The commands are built here rather than at construction because ContainerBuilder is set by
  /// injection.
  /// </summary>
  void IInjectionListener.OnDependenciesInjected()
  {
    fireWeaponAtPlayerCommand = ContainerBuilder.Build<FireWeaponAtPlayerCommand>();
    fireWeaponAtBaseCommand = ContainerBuilder.Build<FireWeaponAtBaseCommand>();
    fireTowerCommand = ContainerBuilder.Build<FireTowerCommand>();
    fireMissCommand = ContainerBuilder.Build<FireMissCommand>();
  }

  [Inject] public TargetHandlerRegistry TargetLookup { get; private set; }

  [Inject] public RigidbodyLocator BodyLookup { get; private set; }

  [Inject] public TargetRegistry TargetIdLookup { get; private set; }

  [Inject] public TargetLinkIndex TeamRegistry { get; private set; }

  [Inject] public TargetingService TeamRelations { get; private set; }

  [Inject] public CubeSpreader HitGrouper { get; private set; }

  [Inject] public CommandBuilder ContainerBuilder { get; private set; }

  [Inject] public GameObjectPool GameObjectPool { get; private set; }

  [Inject] public PlayerRosterBuilder ShieldRegistry { get; private set; }

  [Inject] public FrameTimer WeaponStatsSource { private get; set; }

  /// <summary>
  /// Limits this engine to WeaponNode2 nodes, which Add and Remove cast to.
  /// </summary>
  public Type[] AcceptedNodes()
  {
    return new Type[1]
    {
      typeof(WeaponNode2)
    };
  }

  /// <summary>
  /// Builds the query that processRaycast later reconfigures and uses: local weapons get the
  /// secondary tag, others the primary one. Dictionary.Add throws if the same ID is added twice
  /// without a Remove in between.
  /// </summary>
  public void Add(INode a)
  {
    var weaponNode = a as WeaponNode2;
    deactivateList.Add(weaponNode.ID);
    var targeting = weaponNode.Targeting;
    var query = new TargetRaycaster.TargetQuery();
    query.IdResolver = TargetIdLookup;
    query.TeamChecker = TeamRelations;
    query.IdMapper = TeamRegistry;
    query.ItemCatalog = TargetLookup;
    query.Tag = targeting.isLocal ? TargetRaycaster.SecondaryTag : TargetRaycaster.PrimaryTag;
    query.Team = targeting.ownerId;
    query.SkipShields = targeting.skipShields;
    _targetQueries.Add(weaponNode.ID, query);
  }

  /// <summary>
  /// Only the query is dropped; the node's projectile object is not touched here.
  /// </summary>
  public void Remove(INode a)
  {
    var weaponNode = a as WeaponNode2;
    _targetQueries.Remove(weaponNode.ID);
  }

  private IEngineNodeDB _nodesDatabaseDB;

  /// <summary>
  /// Set by the framework; accessNodesDB returns it for every node query.
  /// </summary>
  public IEngineNodeDB nodesDB
  {
    set { _nodesDatabaseDB = value; }
  }

  private IEngineNodeDB accessNodesDB()
  {
    return _nodesDatabaseDB;
  }

  /// <summary>
  /// Clears the previous tick's deactivations, then advances each weapon node that has a query. The
  /// float argument is not read; timing comes from Time.timeSinceLevelLoad and Time.deltaTime.
  /// </summary>
  public void Tick(float a)
  {
    deactivateList.Clear();
    var fasterReadOnlyListCast = accessNodesDB().QueryNodes<WeaponNode2>();
    for (var i = 0; i < fasterReadOnlyListCast.Count; ++i)
    {
      var node = fasterReadOnlyListCast[i];
      if (!_targetQueries.ContainsKey(node.ID))
        continue;
      var query = _targetQueries[node.ID];
      UpdateActivation(node, ref query);
    }
  }

  /// <summary>
  /// True when the point lies behind the launch origin along the direction of travel, which is when
  /// the dot product of (point minus origin) and velocity is negative. Example: origin at zero,
  /// velocity (0,0,10) and point (0,0,-2) give -20, so the point is behind.
  /// </summary>
  private static bool AttackerInBack(Vector3 position, ProjectileMotion source)
  {
    var vector3 = position - source.GetTargetPosition();
    return Vector3.Dot(vector3, source.GetVelocity()) < 0f;
  }

  /// <summary>
  /// Skips projectiles that are inactive in the hierarchy or whose sensor is off; num is the
  /// seconds since launch.
  /// </summary>
  private void UpdateActivation(WeaponNode2 node, ref TargetRaycaster.TargetQuery query)
  {
    var t = node.Body.T;
    if (!t.gameObject.activeInHierarchy || !node.Sensor.GetIsOn())
      return;
    var motion = node.Weapon;
    var launchTimer = node.Faction;
    var targeting = node.Targeting;
    var ammo = node.Sensor;
    var num = Time.timeSinceLevelLoad - launchTimer.launchTime;
    // A locked projectile is handed off once. The lock is cleared and the launch origin is shifted
    // by the owner vehicle's velocity times the elapsed time. Example: 0.5 s elapsed and an owner
    // velocity of (4,0,0) move the origin by (2,0,0).
    if (ammo.GetIsLocked())
    {
      ammo.SetIsLocked(false);
      var ownerId = TeamRegistry.GetSecondaryValue(TargetType.Player, targeting.ownerId);
      var vector3 = BodyLookup.GetRigidbody(TargetType.Player, ownerId).velocity;
      motion.SetTargetPosition(motion.GetTargetPosition() + num * vector3);
    }

    // After a handled hit the projectile is already placed and switched off. Otherwise it is moved
    // to its position on the path for this moment.
    if (ProcessWalking(num, node, motion, ref query))
      return;
    t.position = ProjectileLaunchProcess(num, motion);
  }

  /// <summary>
  /// Position on the straight path after the given seconds: the stored origin plus velocity times
  /// time, with no gravity or drag.
  /// </summary>
  private Vector3 ProjectileLaunchProcess(float actived, ProjectileMotion values)
  {
    var vector3 = values.GetVelocity() * actived;
    return values.GetTargetPosition() + vector3;
  }

  /// <summary>
  /// Builds the test segment around the current time: position and oldLocation both lie one frame
  /// earlier, and currentLocation one frame later. Example: 1.0 s elapsed, deltaTime 0.02 and
  /// velocity (0,0,50) give points at z 49 and z 51 from the origin.
  /// </summary>
  private bool ProcessWalking(float actived, WeaponNode2 node, ProjectileMotion motion,
    ref TargetRaycaster.TargetQuery query)
  {
    var descriptorOld = node.Weapon;
    var launchTime = node.Faction;
    var num1 = actived;
    var num2 = num1;
    var num3 = num2 - Time.deltaTime;
    var num4 = num1 - Time.deltaTime;
    var position = ProjectileLaunchProcess(num3, descriptorOld);
    var oldLocation = ProjectileLaunchProcess(num4, descriptorOld);
    var currentLocation = ProjectileLaunchProcess(Time.timeSinceLevelLoad - launchTime.launchTime +
                                                  Time.deltaTime, descriptorOld);
    return ProcessDetect(position, oldLocation, currentLocation, node, ref query);
  }

  /// <summary>
  /// Range is measured from the launch origin to the earlier point. Beyond maxRange the projectile
  /// is queued for deactivation, but false is returned, so UpdateActivation still moves it.
  /// Example: maxRange 100 and a distance of 101 compare 10201 against 10000.
  /// </summary>
  private bool ProcessDetect(Vector3 position, Vector3 oldLocation, Vector3 currentLocation,
    WeaponNode2 a, ref TargetRaycaster.TargetQuery query)
  {
    var motion = a.Weapon;
    var sqrMagnitude = (position - motion.GetTargetPosition()).sqrMagnitude;
    if (sqrMagnitude > a.Health.maxRange * a.Health.maxRange)
    {
      DestroyProjectile(a.ID);
      return false;
    }

    // The proximity check against vehicles runs before the raycast, so a near pass counts even
    // when the ray would reach something else.
    var num = processRigidBody(oldLocation, currentLocation, a);
    if (num)
      return true;
    if (processRaycast(position, oldLocation, currentLocation, a))
      return true;
    return false;
  }

  /// <summary>
  /// Casts from the earlier point to the later one, with the owner's team, shield skipping and tag
  /// set on the query. The hit starts at the earlier point with its normal facing back along the
  /// ray.
  /// </summary>
  private bool processRaycast(Vector3 position, Vector3 oldLocation, Vector3 currentLocation, WeaponNode2 a)
  {
    var id = a.ID;
    Vector3 direction;
    float distance;
    var ray = BuildRay(position, currentLocation, out direction, out distance);
    var hit = new HitPoint();
    hit.point = position;
    hit.normal = -direction;
    var query = _targetQueries[id];
    var targeting = a.Targeting;
    var ownerId = targeting.ownerId;
    var skipShields = targeting.skipShields;
    var tag = targeting.isLocal ? TargetRaycaster.SecondaryTag : TargetRaycaster.PrimaryTag;
    query.Configure(ownerId, skipShields, tag);
    if (!TargetRaycaster.FindTarget(ref ray, ref ray, ref query, ref hit))
      return false;

    // The projectile snaps to the impact point.
    a.Body.T.position = hit.point;
    var targetType = hit.targetType;
    var missed = true;
    var isFriend = false;
    // Only a targetable, non-friendly target with a rigidbody counts as a hit. Grounded targets
    // take the cube-spread structure path and airborne ones the splash path, while friends and
    // everything else take the miss path.
    if (LayerTargetMapper.IsTargetable(targetType))
    {
      var rigidBody = BodyLookup.GetRigidbody(targetType, hit.targetId);
      if (rigidBody != null)
      {
        var targetId = getTargetIdentifyByRigidBody(targetType, rigidBody);
        isFriend = friendlyFireIsFriend(targetId, targetType, a.Targeting);
        if (!isFriend)
        {
          missed = false;
          if (ObjectUtilities.IsOnGround(rigidBody, targetType, a.Aim.GetGroundDistance(), TargetIdLookup, ShieldRegistry))
            DoEffectStructureHit(hit, a);
          else
            DoEffectHit(ref hit, hit.point, targetId, targetType, a);
        }
      }
    }

    if (missed)
      DoEffectMiss(hit.point, hit.normal, isFriend, targetType, a);
    // Any ray contact ends the projectile, whether it hit or missed.
    DestroyProjectile(id);
    return true;
  }

  /// <summary>
  /// Checks vehicles inside a sphere of projectileRadius around the earlier point. Each collider is
  /// looked up as a Player target by its root object, and colliders with no registry entry are
  /// skipped. The first body that passes forRigidBody and InGameSync ends the projectile.
  /// </summary>
  private bool processRigidBody(Vector3 oldLocation, Vector3 currentLocation, WeaponNode2 a)
  {
    var motion = a.Weapon;
    var weaponDefinition = a.Aim;
    var single = motion.GetSpeed() * Time.deltaTime;
    _attackTargetsCache.Clear();
    var raycast = Physics.OverlapSphere(oldLocation, weaponDefinition.projectileRadius,
      LayerMasks.ChassisTerrainMask);
    var width = TargetType.Player;
    for (var i = 0; i < raycast.Length; ++i)
    {
      var gameObject = ObjectUtilities.GetRootObject(raycast[i].transform);
      if (!TargetIdLookup.ContainsObjectKey(width, gameObject))
        continue;
      var identityByTransform = TargetIdLookup.GetId(width, gameObject);
      var rigidBody = BodyLookup.GetRigidbody(width, identityByTransform);
      if (!forRigidBody(rigidBody, width, identityByTransform, a))
        continue;
      if (InGameSync(rigidBody, oldLocation, currentLocation, single, width, a))
      {
        DestroyProjectile(a.ID);
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// Rejects null bodies, bodies already seen, targets whose machine node has the ownership flag
  /// off, targets behind the launch point and teammates. The body is recorded as seen before the
  /// later checks, so a rejected body is not retested in this pass.
  /// </summary>
  private bool forRigidBody(Rigidbody attackTarget, TargetType typeIdentity, int targetId, WeaponNode2 a)
  {
    if (attackTarget == null)
      return false;
    if (_attackTargetsCache.Contains(attackTarget))
      return false;
    _attackTargetsCache.Add(attackTarget);
    if (!GetTargetHPValid(targetId))
      return false;
    if (AttackerInBack(attackTarget.worldCenterOfMass, a.Weapon))
      return false;
    var attackerId = TeamRegistry.GetValue(typeIdentity, targetId);
    var isIsFriend = friendlyFireIsFriend(attackerId, typeIdentity, a.Targeting);
    if (isIsFriend)
      return false;
    return true;
  }

  /// <summary>
  /// Returns false only when a MachineEntityNode2 exists for the ID and its ownership flag is off;
  /// an ID with no such node counts as valid.
  /// </summary>
  private bool GetTargetHPValid(int target)
  {
    MachineEntityNode2 componentSafe;
    if (accessNodesDB().QueryNode<MachineEntityNode2>(target, out componentSafe) &&
        !componentSafe.ownership.GetFlag())
      return false;
    return true;
  }

  /// <summary>
  /// Grounded targets are left to the raycast. Otherwise it counts as a hit once the target's
  /// centre, predicted one frame on, is farther from the later point than its current centre is
  /// from the earlier point. Example: a still centre at z 49.5, with the earlier point at z 49 and
  /// the later at z 51, gives 2.25 against 0.25. That is a hit at z 49.5, the segment's closest
  /// point.
  /// </summary>
  private bool InGameSync(Rigidbody attackTarget, Vector3 oldLocation, Vector3 currentLocation, float deltaTimeDistance,
    TargetType typeIdentity, WeaponNode2 a)
  {
    var skipHandle = ObjectUtilities.IsOnGround(attackTarget, typeIdentity, a.Aim.GetGroundDistance(), TargetIdLookup,
      ShieldRegistry);
    if (skipHandle)
      return false;
    var sqrMagnitude1 = (attackTarget.worldCenterOfMass - oldLocation).sqrMagnitude;
    var sqrMagnitude2 =
      (attackTarget.worldCenterOfMass + attackTarget.velocity * Time.deltaTime - currentLocation).sqrMagnitude;
    if (sqrMagnitude2 > sqrMagnitude1)
    {
      var targetId = getTargetIdentifyByRigidBody(typeIdentity, attackTarget);
      var pointAtPerpindicular = SpreadMath.ClosestPointOnSegment(oldLocation, currentLocation,
        attackTarget.worldCenterOfMass);
      var hit = new HitPoint();
      // The hit starts as Environment with a normal opposite to the projectile's facing;
      // DoEffectHit decides the reported type from the splash result.
      hit.targetType = TargetType.Environment;
      hit.normal = -a.Body.T.forward;
      DoEffectHit(ref hit, pointAtPerpindicular, targetId, typeIdentity, a);
      return true;
    }

    return false;
  }

  /// <summary>
  /// Queues the ID and, if the node still exists, dispatches the toggle event and switches the
  /// sensor off, which makes UpdateActivation skip it from then on. The GameObject stays active
  /// until CleanDeactivatedObject runs.
  /// </summary>
  private void DestroyProjectile(int id)
  {
    deactivateList.Add(id);
    WeaponNode2 entityStructInfoViewData;
    if (!accessNodesDB().QueryNode<WeaponNode2>(deactivateList[deactivateList.Count - 1],
      out entityStructInfoViewData))
      return;
    var ID = entityStructInfoViewData.ID;
    entityStructInfoViewData.Sensor.GetOnToggled().Dispatch(ref ID);
    entityStructInfoViewData.Sensor.SetIsOn(false);
  }

  /// <summary>
  /// A negative ID, as returned for a null rigidbody, is never friendly. Otherwise a friend is any
  /// target whose team equals the owner's team.
  /// </summary>
  private bool friendlyFireIsFriend(int target, TargetType targetType, AudioView targeting)
  {
    if (target < 0)
      return false;
    var friendType = TeamRelations.GetTeam(targetType, target);
    return targeting.ownerTeam == friendType;
  }

  /// <summary>
  /// Maps a body to its team-registry value through its root object, or returns -1 for null.
  /// </summary>
  private int getTargetIdentifyByRigidBody(TargetType typeIdentity, Rigidbody attackTarget)
  {
    if (attackTarget == null)
      return -1;
    var gameObject = ObjectUtilities.GetRootObject(attackTarget.transform);
    var identityByTransform = TargetIdLookup.GetId(typeIdentity, gameObject);
    var target = TeamRegistry.GetValue(typeIdentity, identityByTransform);
    return target;
  }

  /// <summary>
  /// Spreads the given damage over the hit target's cubes around the block into the shared
  /// _hitTargets, which is returned itself.
  /// </summary>
  private List<HitTarget> GetPrefabs(Block a, HitPoint target, DamageStats source)
  {
    _hitTargets.Clear();
    var valueList = HitGrouper.CalculateSpreadMap(a, source.damage, source);
    HitGrouper.BuildSpreadResults(target.targetId, valueList, ref _hitTargets);
    return _hitTargets;
  }

  /// <summary>
  /// With effects disabled nothing is sent at all. Otherwise the stackable-hit flag is raised,
  /// player cubes within spreadRadius are collected, and a shot is sent if any were found. If none
  /// were found, a miss flagged as a hit is reported against Environment. The targetType argument
  /// is overwritten with that outcome.
  /// </summary>
  private void DoEffectHit(ref HitPoint target, Vector3 location, int targetID, TargetType targetType,
    WeaponNode2 node)
  {
    if (!node.Targeting.effectsEnabled)
      return;
    node.Launcher.stackableHit.value = true;
    var buckets = ResolveSplashTargets(ref target, location, node.Aim.spreadRadius, node);
    var isOwner = targetID == node.Targeting.ownerId;
    target.point = location;
    if (!ProcessSplashHits(node, ref target, buckets.playerBuckets, TargetType.Player))
    {
      targetType = TargetType.Environment;
      SendMiss(location, -node.Body.T.forward, true, isOwner, TargetType.Environment, node);
    }
    else
    {
      targetType = TargetType.Player;
    }

    var value = node.Launcher.currentStackIndex;
    // Stack index as a percentage of buffMaxStacks; for example, 3 of 5 stacks gives 60.
    var percentageOfHeat = value * 100 / node.Launcher.buffMaxStacks;
    var isLocalTarget = TeamRelations.IsMe(targetType, targetID);
    var descriptor = new HitInfo(targetType, node.Owner.itemDescriptor, node.Targeting.isLocal, true, isOwner,
      location, Quaternion.identity, Vector3.up, false, isLocalTarget, true, false, null, percentageOfHeat, true,
      false);
    node.Events.onPlayerHit.Dispatch(ref descriptor);
  }

  /// <summary>
  /// The cube at the hit's grid coordinates takes the spread of the node's damage stats, and a shot
  /// message is sent. Then one event fires: protonium for TeamBase or FusionTower, the cube event
  /// for a cube with health above zero, otherwise the machine event.
  /// </summary>
  private void DoEffectStructureHit(HitPoint target, WeaponNode2 node)
  {
    if (!node.Targeting.effectsEnabled)
      return;
    var location = target.point;
    var targetType = target.targetType;
    var cubes = TargetLookup.Get(targetType, target.targetId);
    var targetId = TeamRegistry.GetValue(targetType, target.targetId);
    var rigidBody = BodyLookup.GetRigidbody(targetType, target.targetId);
    var block = CubeFaceHelper.GetCubeAtPosition(target.kgl.Coordinates, cubes);
    var hasLiveCube = block.health > 0;
    var prefabs = GetPrefabs(block, target, node.Ammunition);
    SendShot(prefabs, target.point, targetType, node.Body.T.position, target.normal, node.Targeting.shooterId,
      node.Owner.itemDescriptor);
    var isLocalTarget = TeamRelations.IsMe(targetType, targetId);
    var isLocalShooter = TeamRelations.IsMe(targetType, node.Targeting.ownerId);
    var descriptor = new HitInfo(targetType, node.Owner.itemDescriptor, node.Targeting.isLocal, true, false,
      location, Quaternion.identity, target.normal, hasLiveCube, isLocalTarget, isLocalShooter, false, rigidBody, 0,
      true, false);
    if (targetType == TargetType.TeamBase || targetType == TargetType.FusionTower)
      node.Events.GetHitProtonium().Dispatch(ref descriptor);
    else if (hasLiveCube)
      node.Events.onCubeHit.Dispatch(ref descriptor);
    else
      node.Events.onMachineHit.Dispatch(ref descriptor);
  }

  /// <summary>
  /// Sends the miss message and fires one effect event: ally when friendly, shield for
  /// FusionShield, otherwise the plain miss. The effect is rotated so its up axis follows the
  /// surface normal.
  /// </summary>
  private void DoEffectMiss(Vector3 location, Vector3 normal, bool isFriend, TargetType targetType, WeaponNode2 node)
  {
    if (!node.Targeting.effectsEnabled)
      return;
    SendMiss(location, normal, false, isFriend, targetType, node);
    var rotation = Quaternion.FromToRotation(Vector3.up, normal);
    var descriptor = new HitInfo(targetType, node.Owner.itemDescriptor, node.Targeting.isLocal, false, isFriend,
      location, rotation, Vector3.up, false, false, false, false, null, 0, true, false);
    if (isFriend)
      node.Events.GetHitAlly().Dispatch(ref descriptor);
    else if (targetType == TargetType.FusionShield)
      node.Events.GetHitShield().Dispatch(ref descriptor);
    else
      node.Events.GetMissDispatcher().Dispatch(ref descriptor);
  }

  /// <summary>
  /// Collects cubes within radius of the location, with additionalHits extra rays inside coneAngle
  /// around the projectile's facing. The owner's team is passed as the ignored layer.
  /// </summary>
  private WeaponTargeting.TargetBuckets ResolveSplashTargets(ref HitPoint target, Vector3 location, float radius,
    WeaponNode2 node)
  {
    var shotParams = new WeaponTargeting.ShotParams();
    shotParams.origin = location;
    shotParams.radius = radius;
    shotParams.direction = node.Body.T.forward;
    shotParams.rayCount = node.Trigger.additionalHits;
    shotParams.spreadAngle = node.Trigger.coneAngle;
    var context = new WeaponTargeting.TargetContext();
    context.idLookup = TargetIdLookup;
    context.rigidbodies = BodyLookup;
    context.grids = TargetLookup;
    context.indexMap = TeamRegistry;
    context.layerMap = TeamRelations;
    context.ignoredLayer = node.Targeting.ownerTeam;
    return WeaponTargeting.Resolve(ref shotParams, ref context, ref target);
  }

  /// <summary>
  /// True only when at least one hit target was produced; the buffer is cleared first so earlier
  /// results never join this shot.
  /// </summary>
  private bool ProcessSplashHits(WeaponNode2 node, ref HitPoint target,
    Dictionary<int, FasterList<Block>> buckets, TargetType targetType)
  {
    _hitTargets.Clear();
    if (buckets.Count > 0)
      CollectSplashTargets(buckets, node);
    if (_hitTargets.Count > 0)
    {
      SendSplashShot(targetType, ref target, node);
      return true;
    }

    return false;
  }

  private void CollectSplashTargets(Dictionary<int, FasterList<Block>> buckets, WeaponNode2 node)
  {
    foreach (var pair in buckets)
      CollectSplashTargetsForPlayer(pair.Value, pair.Key, node);
  }

  /// <summary>
  /// Spreads the node's total damage evenly over one target's blocks, rounding each share up. The
  /// spread map is cleared first, so only this target's blocks feed its results. Example:
  /// multiplier 1, boost 1, base 100 and 2 stacks at 10 each give 120, so each of 4 blocks gets 30.
  /// </summary>
  private void CollectSplashTargetsForPlayer(FasterList<Block> blocks, int targetId, WeaponNode2 node)
  {
    var weaponDefinition = node.Aim;
    var damageStats = node.Ammunition;
    var launcher = node.Launcher;
    _spreadMap.Clear();
    var totalDamage = damageStats.damageMultiplier * damageStats.damageBoost *
                      (weaponDefinition.baseDamage + launcher.currentStackIndex * launcher.buffDamagePerStack);
    for (var i = 0; i < blocks.Count; ++i)
    {
      var block = blocks[i];
      var damage = Mathf.CeilToInt(totalDamage / blocks.Count);
      HitGrouper.CalculateSpread(block, damage, damageStats, ref _spreadMap);
    }

    if (_spreadMap.Count > 0)
      HitGrouper.BuildSpreadResults(targetId, _spreadMap, ref _hitTargets);
  }

  /// <summary>
  /// The offset is measured from the first hit target's cube in world space on that target's body,
  /// together with the stack percentage.
  /// </summary>
  private void SendSplashShot(TargetType targetType, ref HitPoint target, WeaponNode2 node)
  {
    if (_hitTargets.Count <= 0)
      return;
    var rigidBody = BodyLookup.GetRigidbody(targetType, _hitTargets[0].targetId);
    var worldPosition = GridConversion.GetWorldPositionFromBody(_hitTargets[0].gridLocation, rigidBody, targetType);
    var offset = target.point - worldPosition;
    var chargeValue = node.Launcher.currentStackIndex;
    var percentageOfHeat = chargeValue * 100 / node.Launcher.buffMaxStacks;
    _shotMessage.Initialize(node.Targeting.shooterId, offset, target.normal, node.Owner.itemDescriptor, _hitTargets,
      WeaponStatsSource.GetElapsedSeconds(), percentageOfHeat);
    processSpawnBullet(targetType, _shotMessage);
  }

  /// <summary>
  /// Same message as the splash shot but with a stack percentage of 0; an empty list sends nothing.
  /// </summary>
  private void SendShot(List<HitTarget> targets, Vector3 location, TargetType targetType, Vector3 origin,
    Vector3 normal, int shooterId, ItemDescriptor itemDescriptor)
  {
    if (targets.Count <= 0)
      return;
    var first = targets[0];
    var rigidBody = BodyLookup.GetRigidbody(targetType, first.targetId);
    var worldPosition = GridConversion.GetWorldPositionFromBody(first.gridLocation, rigidBody, targetType);
    var offset = location - worldPosition;
    _shotMessage.Initialize(shooterId, offset, normal, itemDescriptor, targets, WeaponStatsSource.GetElapsedSeconds(),
      0);
    processSpawnBullet(targetType, _shotMessage);
  }

  /// <summary>
  /// The hit flag is true only from the splash path when it found no cubes; isOwner is forwarded as
  /// given.
  /// </summary>
  private void SendMiss(Vector3 location, Vector3 normal, bool hit, bool isOwner, TargetType targetType,
    WeaponNode2 node)
  {
    _shotState.Assign(node.Targeting.shooterId, node.Owner.itemDescriptor, location, normal, hit, isOwner,
      WeaponStatsSource.GetElapsedSeconds(), targetType);
    fireMissCommand.Inject(_shotState);
    fireMissCommand.Execute();
  }

  /// <summary>
  /// Gives the unit direction and length of the segment, so the ray stops at the later point.
  /// </summary>
  private TargetRaycaster.TargetRay BuildRay(Vector3 from, Vector3 to, out Vector3 direction, out float distance)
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

  /// <summary>
  /// Hides every queued projectile that still has a node, then empties the queue.
  /// </summary>
  private void CleanDeactivatedObject()
  {
    if (deactivateList.Count > 0)
      for (var index = 0; index < deactivateList.Count; ++index)
      {
        WeaponNode2 entityStructInfoViewData;
        if (accessNodesDB().QueryNode<WeaponNode2>(deactivateList[index], out entityStructInfoViewData))
          entityStructInfoViewData.Body.T.gameObject.SetActive(false);
      }

    deactivateList.Clear();
  }

  /// <summary>
  /// Only Player, TeamBase and FusionTower have a command; other types send nothing.
  /// </summary>
  private void processSpawnBullet(TargetType a, ShotMessage b)
  {
    if (a == TargetType.Player)
    {
      fireWeaponAtPlayerCommand.Inject(b)
        .Execute();
    }
    else if (a == TargetType.TeamBase)
    {
      fireWeaponAtBaseCommand.Inject(b)
        .Execute();
    }
    else
    {
      if (a != TargetType.FusionTower)
        return;
      fireTowerCommand.Inject(b)
        .Execute();
    }
  }

  /// <summary>
  /// True when a cube exists at the grid position on the target and has health above zero.
  /// </summary>
  private bool isCubeAlive(int targetID, Byte3 source, TargetType targetType)
  {
    var cubes = TargetLookup.Get(targetType, targetID);
    var block = CubeFaceHelper.GetCubeAtPosition(source, cubes);
    var flag = block != null && block.health > 0;
    return flag;
  }
}
