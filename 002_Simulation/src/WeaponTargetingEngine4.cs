/*
 * Engine that keeps a target list for each ShipNode2 weapon and fires at the nearest block of the
 * current target. Each physics tick it copies the weapon's local pose onto the hull transform,
 * prunes dead or disabled colliders and, while a validated target remains, sends the machine id on
 * the target channel. A shot fires when the timer delivers a CubeTypeMessage for a node with
 * colliders, or when a health event finds a locally owned, enabled node with targets. Firing picks
 * the closest active block, builds a damage spread, runs the command for the target type, adjusts
 * velocity and dispatches hit info. Targets are cleared on validator rejection, pair-link events,
 * weapon deselection or a false active flag.
 */
using System;
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using UnityEngine;
using Svelto.ECS;
using Svelto.Ticker;
using Svelto.Observer;
using Svelto.IoC;
using Svelto.Context;

internal sealed class WeaponTargetingEngine4 : SingleNodeEngine<ShipNode2>, 
    IWaitForFrameworkDestruction, 
    IQueryableNodeEngine,
    IInjectionListener,
    IPhysicallyTickable
{
	/// <summary>
	/// SpawnTeamState is registered on the timer here, before injection, and removed again on
	/// framework destruction.
	/// </summary>
	public WeaponTargetingEngine4(FloatObservable powerObservable, IntEventChannel targetChannel, EventObserver timer) 
    {
        hit = targetChannel;
        _powerObservable = powerObservable;
                      
        _timer = timer;
            
        _timer.AddAction(new ObserverAction<CubeTypeMessage>(SpawnTeamState));
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        // The three fire commands are built once and reused for every shot; the event listeners
        // are attached here because ShotEvents and ItemEvents are injected properties.
        _shootTarbits = CommandFactory.Build<FireWeaponAtPlayerCommand>();           
        _shootTeamBase = CommandFactory.Build<FireWeaponAtBaseCommand>();            
        _shootFusionTower = CommandFactory.Build<FireTowerCommand>();

        ShotEvents.AddOnPairLinked(ClearTargetsOfOwner);
        ItemEvents.AddItemAddedListener(HandleItemChanged);
        ItemEvents.AddItemRemovedListener(HandleItemChanged);
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        ShotEvents.RemoveOnPairLinked(ClearTargetsOfOwner);
        ItemEvents.RemoveItemAddedListener(HandleItemChanged);
        ItemEvents.RemoveItemRemovedListener(HandleItemChanged);

        _timer.RemoveAction(new ObserverAction<CubeTypeMessage>(SpawnTeamState));
    }

    void IPhysicallyTickable.PhysicsTick(float deltaSec)
    {
        // The hull transform follows the weapon pose for every node, but only nodes whose
        // thrusters are enabled look for targets.
        var nodes = entityDB.QueryNodes<ShipNode2>();

        for (int index = 0; index < nodes.Count; index++)
        {
            var hge = nodes[index];

            Transform weaponTransform = hge.Hull.T;
            Weapons2 weapons = hge.Weapons;

            weaponTransform.localPosition = weapons.LocalPosition;
            weaponTransform.localRotation = weapons.LocalRotation;

            if (hge.Thrusters.Enabled == true)
            {
                TryAddTargets(hge);
            }
        }
    }

    /// <summary>
    /// Only a change to false clears targets, and an id with no matching node is ignored.
    /// </summary>
    private void RendererTargetActive(int id, bool value)
    {
        ShipNode2 node;

        if (value == false)
        {
            if (entityDB.QueryNode<ShipNode2>(id, out node) == true)
            {
                var proxy = node.Modules;
                proxy.HasTargets = false;
                proxy.Colliders.Clear();
            }
        }
    }

    private void TryAddTargets(ShipNode2 hge)
    {
        var collider = hge.Modules;

        // Pruning runs first, so HasTargets can already be false when it is checked below.
        RemoveInactiveTargets(collider);

        if (collider.HasTargets == true)
        {
            // While the validator accepts the target, the machine id is dispatched on every tick;
            // once the validator rejects it, the target state is cleared.
            if (ShotValidator.IsActive(collider.TargetType, collider.TargetPlayerId))
            {
                int ownerID = hge.Shields.machineId;

                //Action the logic on the new potential target
                hit.Dispatch(ref ownerID);
            }
            else
            {
                collider.HasTargets = false;
                collider.Colliders.Clear();
            }
        }
    }

    /// <summary>
    /// Removal may move another collider into slot i, so i is stepped back and the same slot is
    /// checked again.
    /// </summary>
    private void RemoveInactiveTargets(Modules a)
    {
        //Remove the inactive nodes. Unity's collider will keep them in the list but at runtime the target might be dead!
        for (int i = 0; i < a.Colliders.Count; i++)
        {
            GameObject baseObject = a.Colliders[i].gameObject;

            //Is this obstacle or collider inactive? Usually happens when things are disabled to suppress enter triggers.
            if (baseObject.layer == LayerMasks.MarkerLayerIndex || baseObject.activeInHierarchy == false)
            {
                a.Colliders.UnorderredRemoveAt(i);
                i--;
            }
            
            // This check sits inside the loop, so an empty list never runs it and HasTargets keeps
            // its previous value.
            if (a.Colliders.Count <= 0)
            {
                a.HasTargets = false;
            }
		}
    }

	/// <summary>
	/// Timer callback: fires only for an existing node that still holds colliders; FireShot then
	/// validates the target.
	/// </summary>
	private void SpawnTeamState(ref CubeTypeMessage state)
    {
        ShipNode2 node;
        if (entityDB.QueryNode<ShipNode2>(state.nodeId, out node) == true)
        {
            var targets = node.Modules;

            if (targets.Colliders.Count > 0)
            {
                FireShot(node);
            }
        }
    }
    
    private void HandleSpawnCountChanged(IHealthSource source, int id)
    {
        // Any health event triggers at most one shot, taken from the first matching node.
        ServerStartShooting(id);
    }

    private void ServerStartShooting(int spawnCount)
    {
        var iterator = entityDB.QueryNodes<ShipNode2>();

        for (int index = 0; index < iterator.Count; index++)
        {
            var hge = iterator[index];

            // Needs local ownership, enabled thrusters and targets together; break limits each
            // call to one shot.
            if (hge.Shields.weaponOwnedByMe == true && hge.Thrusters.Enabled == true && hge.Modules.HasTargets == true)
            {
                FireShot(hge);
                break;
            }
        }
    }

    private void FireShot(ShipNode2 hge)
    {
        var targets = hge.Modules;

        // The target is checked again at fire time, because it may have become invalid since it
        // was acquired.
        if (ShotValidator.IsActive(targets.TargetType, targets.TargetPlayerId))
        {
            CoreFireShot(hge, targets);
        }
        else
        {
            targets.HasTargets = false;
            targets.Colliders.Clear();
        }
    }

    private void TryActionLogicOnDestroyedTank(ShipNode2 hge)
    {
        // For the first collider whose name matches a fixed string, the velocity component along
        // the line from that collider to the hull is removed from the rigidbody of this node's own
        // machine. Example: velocity (4,0,0) and direction (1,0,0) give forceAmount 4 and a change
        // of (-4,0,0).
        var targets = hge.Modules.Colliders;

        for (int i = 0; i < hge.Modules.Colliders.Count; i++)
        {
            if (targets[i].name.Equals(ObfuscatedStrings.GetString(1517137021)))
            {
                var towedForce = PhysicsBodies.GetRigidbody(TargetType.Player, hge.Shields.machineId);

                var playerTank = targets[i];
                var explosionCenter = (hge.Hull.T.position - playerTank.transform.position).normalized;
                var forceAmount     = Vector3.Dot(towedForce.velocity, explosionCenter);
                towedForce.AddForce(explosionCenter * -forceAmount, ForceMode.VelocityChange);

                break;
            }
        }
    }

    private void CoreFireShot(ShipNode2 hge, Modules targets)
    {
        // The hull position is the shot origin; nothing fires when no active block lies within
        // range.
        Vector3 origin = hge.Hull.T.position;
        var playerSpawn = hge.Shields;

        CubeWorld targetCubes = WeaponStats.Get(targets.TargetType, targets.MachineId);
        Rigidbody myTargetRigidBody = PhysicsBodies.GetRigidbody(targets.TargetType, targets.MachineId);
        Block currentTarget = FindClosestCube(origin, myTargetRigidBody, targetCubes, targets.TargetType);

        if (currentTarget == null)
            return;

        FireShotAtTarget(hge, targets.MachineId, currentTarget, targets.TargetOffset, targets.TargetType);
        TryActionLogicOnDestroyedTank(hge);
        // The last two flags are whether the target player is the shooter's owner and whether the
        // weapon is local.
        DispatchHitState(hge, origin, Quaternion.identity, targets.TargetType,
            targets.TargetPlayerId == playerSpawn.ownerId, playerSpawn.weaponOwnedByMe, myTargetRigidBody);

        // Recoil shake, the power dispatch and the fire-state notice happen only for locally owned
        // weapons.
        if (playerSpawn.weaponOwnedByMe == true)
        {
            PlayerFiredRecoilShake(hge.Sensors);

            float power = hge.Reactor.GetFactor();
            _powerObservable.Dispatch(ref power);

            HitFeedback.NotifyFireState(false, 0);
        }
    }

    private Block FindClosestCube(Vector3 origin, Rigidbody targetRigidBody, CubeWorld cubeWorld, TargetType targetType)
    {
        // Each block's grid position is rotated and offset by the target rigidbody, then compared
        // by squared distance, so 100 means a 10-unit radius and 4 a 2-unit early exit. Example:
        // blocks at 3 then 1.5 units give 9 then 2.25; 2.25 replaces 9 and, being under 4, returns
        // at once. The first accepted block never takes the early exit.
        Block closest = null;
        float closestDistance = float.MaxValue;

        foreach (Block cube in cubeWorld.GetActiveBlocks())
        {
            //Rotational offset
            Vector3 correctTargetPosition = GridConversion.ByteToWorldPosition(cube.position, targetType);
            correctTargetPosition = targetRigidBody.rotation * correctTargetPosition;
            correctTargetPosition += targetRigidBody.position;

            float distance = (correctTargetPosition - origin).sqrMagnitude;

            if (closest == null && distance < 100f)
            {
                closest = cube;
                closestDistance = distance;
            }
            else if (closest != null && distance < closestDistance && distance < 100f)
            {
                closest = cube;
                closestDistance = distance;

                if (distance < 4f)
                {
                    return closest;
                }
            }
        }

        return closest;
    }
    
    private void FireShotAtTarget(
        ShipNode2 hge,
        int ownerID, Block fireTarget,
        Vector3 rendererOffset, TargetType targetType)
    {
        // ownerID holds the target's MachineId passed by CoreFireShot.
        DamageStats damage = hge.Power;

        Dictionary<Block, int> targets = HitRecordsService.CalculateSpreadMap(
            fireTarget, damage.Damage, damage);

        // The list is a shared buffer, so it is cleared before each spread is built.
        ownerIdList.Clear();
        HitRecordsService.BuildSpreadResults(ownerID, targets, ref ownerIdList);
        
        // The message is re-initialized in place, and a command runs only when the spread produced
        // at least one hit entry.
        if (ownerIdList.Count > 0)
        {
            _shotMessage.Initialize(hge.Shields.machineId, Vector3.zero, Vector3.zero,
                hge.Targeting.itemDescriptor, ownerIdList, ItemProvider.GetElapsedSeconds(), 0);

            AttackObjective(targetType, _shotMessage);
        }
    }

    /// <summary>
    /// Any target type other than Player, TeamBase or FusionTower fires no command.
    /// </summary>
    private void AttackObjective(TargetType targetType, ShotMessage shotMessage)
    {
        if (targetType == TargetType.Player)
        {
            _shootTarbits.Inject(shotMessage).Execute();
        }
        else if (targetType == TargetType.TeamBase)
        {
            _shootTeamBase.Inject(shotMessage).Execute();
        }
        else if (targetType == TargetType.FusionTower)
        {
            _shootFusionTower.Inject(shotMessage).Execute();
        }
    }

    private void DispatchHitState(ShipNode2 hge, Vector3 position, Quaternion rotation, TargetType targetType,
        bool targetIsOwnPlayer, bool isLocal, Rigidbody targetRigidBody)
    {
        var state = new HitInfo(
            targetType, hge.Targeting.itemDescriptor,
                                 hge.Shields.weaponOwnedByMe, 
                                 true, false,
                                 position, rotation, Vector3.up,
            false, targetIsOwnPlayer, isLocal, targetRigidBody != null, null, 0, 
                true, false);

        // Base and tower hits go to both channels, and every hit also goes to GetHitEnemy.
        if (targetType == TargetType.TeamBase || targetType == TargetType.FusionTower)
        {
            hge.Crew.GetHitProtonium().Dispatch(ref state);
        }

        hge.Crew.GetHitEnemy().Dispatch(ref state);
    }

    /// <summary>
    /// Clears every node aimed at the given player; machineId is not compared.
    /// </summary>
    private void ClearTargetsOfOwner(int playerId, int machineId)
    {
        var iterator = entityDB.QueryNodes<ShipNode2>();

        for (int index = 0; index < iterator.Count; index++)
        {
            Modules targets = iterator[index].Modules;

            if (targets.HasTargets == true && targets.TargetPlayerId == playerId)
            {
                targets.HasTargets = false;

                if (targets.Colliders.Count > 0)
                {
                    targets.Colliders.Clear();
                }
            }
        }
    }

    /// <summary>
    /// For nodes on the changed machine, a descriptor equal to the node's own dispatches
    /// WeaponSelected; any other dispatches WeaponDeselected and drops targets. Adds and removals
    /// share this handler, so both take the same branch.
    /// </summary>
    private void HandleItemChanged(int machineId, ItemDescriptor itemDescriptor)
    {
        var iterator = entityDB.QueryNodes<ShipNode2>();

        for (int index = 0; index < iterator.Count; index++)
        {
            var hge = iterator[index];

            if (hge.Shields.machineId == machineId)
            {
                Cargo cargo = hge.Cargo;
                int nodeId = hge.ID;

                if (itemDescriptor.Equals((object)hge.Targeting.itemDescriptor))
                {
                    cargo.WeaponSelected.Dispatch(ref nodeId);
                }
                else
                {
                    cargo.WeaponDeselected.Dispatch(ref nodeId);

                    Modules targets = hge.Modules;
                    targets.HasTargets = false;

                    if (targets.Colliders.Count > 0)
                    {
                        targets.Colliders.Clear();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Without a CameraShake nothing happens. Example: strength 12 and duration -1 are clamped to
    /// 10.1 and 0.
    /// </summary>
    private void PlayerFiredRecoilShake(Sensors sensors)
    {
        CameraShake cameraShake = sensors.CameraShake;

        if (cameraShake != null)
        {
            float strength = Mathf.Clamp(sensors.ShakeStrength, 0f, 10.1f);
            float duration = Mathf.Clamp(sensors.ShakeDuration, 0f, 15f);

            cameraShake.StartShake(strength, duration);
        }
    }

    /// <summary>
    /// Null until OnDependenciesInjected builds them.
    /// </summary>
    private FireWeaponAtPlayerCommand _shootTarbits;
    private FireWeaponAtBaseCommand _shootTeamBase;
    private FireTowerCommand _shootFusionTower;

    private IntEventChannel hit;
    private FloatObservable _powerObservable;
    private EventObserver _timer;
    private ShotMessage _shotMessage  = new ShotMessage();

    /// <summary>
    /// Spread-result buffer pre-sized for 32 entries and reused for every shot.
    /// </summary>
    private List<HitTarget> ownerIdList  = new List<HitTarget>(32);

    /// <summary>
    /// Every node query in this engine reads this, so it must be set before the first tick or
    /// event.
    /// </summary>
    private IEngineNodeDB entityDB;

    /// <summary>
    /// Backing fields for the injected properties below; the container writes them through the
    /// private setters.
    /// </summary>
    private CubeSpreader _friendFoeSpawnFilter;
    private TargetHandlerRegistry _sphereCast;
    private RigidbodyLocator _aircraftServicesCollider;
    private CommandBuilder _unityServicesMonoBehaviour;
    private ActiveTargetChecker _unityServicesObject;
    private FrameTimer _sevenSixTwoBlitzEquipInstall;

    [Inject]
    internal CubeSpreader HitRecordsService
    {
        get { return _friendFoeSpawnFilter; }
        private set { _friendFoeSpawnFilter = value; }
    }

    [Inject]
    internal TargetHandlerRegistry WeaponStats
    {
        get { return _sphereCast; }
        private set { _sphereCast = value; }
    }

    [Inject]
    internal RigidbodyLocator PhysicsBodies
    {
        get { return _aircraftServicesCollider; }
        private set { _aircraftServicesCollider = value; }
    }

    [Inject]
    internal CommandBuilder CommandFactory
    {
        get { return _unityServicesMonoBehaviour; }
        private set { _unityServicesMonoBehaviour = value; }
    }

    [Inject]
    internal ActiveTargetChecker ShotValidator
    {
        get { return _unityServicesObject; }
        private set { _unityServicesObject = value; }
    }

    [Inject]   
    internal MachineEventRelay ShotEvents
    {
        private get; set;
    }

    [Inject]
    internal InventoryEvents ItemEvents
    {
        get; set;
    }

    [Inject]
    internal WeaponStateController HitFeedback
    {
        get; set;
    }

    [Inject]
    internal FrameTimer ItemProvider
    {
        get { return _sevenSixTwoBlitzEquipInstall; }
        private set { _sevenSixTwoBlitzEquipInstall = value; }
    }

    /// <summary>
    /// Forwards to the nodesDB setter, which stores the database in entityDB.
    /// </summary>
    public void InjectNodesDB(IEngineNodeDB entityDB)
    {
        nodesDB = entityDB;
    }

    public IEngineNodeDB nodesDB
    {
        set { entityDB = value; }
    }

    /// <summary>
    /// Subscribe for notification when nodes are added in the DB         
    /// </summary>
    protected override void Add(ShipNode2 npc)
    {
        // Health changes on this node may trigger a shot, and data changes may clear its targets;
        // each added node also adds one more ClearTargetsOfOwner registration.
        npc.Navigation.HealthEvents.subscribers += HandleSpawnCountChanged;
        npc.Communication.OnSetChanged().NotifyOnDataChange(RendererTargetActive);

        ShotEvents.AddOnPairLinked(ClearTargetsOfOwner);
    }
   
    /// <summary>
    /// Unsubscribe for notification when nodes are removed from the DB        
    /// </summary>
    protected override void Remove(ShipNode2 npc)
    {
        // Undoes exactly what Add registered, so a removed node no longer triggers shots or
        // clears.
        npc.Navigation.HealthEvents.subscribers -= HandleSpawnCountChanged;
        npc.Communication.OnSetChanged().StopNotifyOnDataChange(RendererTargetActive);

        ShotEvents.RemoveOnPairLinked(ClearTargetsOfOwner);
    }
}
