/*
 * Runs lock-on targeting for the local player's rocket launcher and seeker weapons. Add and Remove
 * keep the local player's weapon nodes, indexed by id and by item descriptor, and OnItemAdded
 * reads lock settings from the first node matching the reported item. Each Tick, once ReadyGate
 * has fired and lock-on is active, casts a ray through the screen centre to start, hold or drop a
 * lock on an enemy machine. A lock climbs from stage 1 to stage 3, one stage per half lockTime
 * while the target stays in view, and ResetLock returns it to stage 0. NotifyLockState passes each
 * change to a lock command and to targetingEventObservable.
 */
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Ticker;
using System.Collections.Generic;
using UnityEngine;

internal sealed class LockOnTargetingEngine : INodesEngine, IQueryableNodeEngine, IWaitForFrameworkDestruction, IEngine, IInjectionListener, INodeEngine<INode>, ITickable, ITickableBase
{
    /// <summary>
    /// Every action added here is removed in OnFrameworkDestroyed, so a new subscription needs a
    /// matching removal there.
    /// </summary>
    public LockOnTargetingEngine(GameEventObservable2 targetingEvents, ItemDisabledSource itemDisabled, ItemDescriptorObserver itemEnabled, PlayerCountObserver playerObserver, FloatObserver retargetObserver)
    {
        targetingEventObservable = targetingEvents;
        itemDisabledSource = itemDisabled;
        itemDisabledSource.AddAction(OnItemDisabled);
        itemDescriptorObserver = itemEnabled;
        itemDescriptorObserver.AddAction(OnItemEnabled);
        playerCountObserver = playerObserver;
        playerCountObserver.AddAction(OnPlayerChanged);
        floatObserver = retargetObserver;
        floatObserver.AddAction(OnRetargetSignal);
    }

    /// <summary>
    /// Must run after injection because it uses the injected CommandBuilder, InventoryEvents,
    /// MachineEventRelay and ReadyGate. weaponNodes is created here, so Add depends on this having
    /// run first.
    /// </summary>
    void IInjectionListener.OnDependenciesInjected()
    {
        weaponNodes = new Dictionary<int, aff>();
        lockCommand = CommandBuilder.Build<bxm>();
        InventoryEvents.AddItemAddedListener(OnItemAdded);
        MachineEventRelay.AddOnShotFired(OnShotFired);
        ReadyGate.Subscribe(OnReady);
    }

    /// <summary>
    /// Undoes all seven subscriptions: four from the constructor and three from
    /// OnDependenciesInjected.
    /// </summary>
    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        InventoryEvents.RemoveItemAddedListener(OnItemAdded);
        itemDisabledSource.RemoveAction(OnItemDisabled);
        itemDescriptorObserver.RemoveAction(OnItemEnabled);
        MachineEventRelay.RemoveOnShotFired(OnShotFired);
        playerCountObserver.RemoveAction(OnPlayerChanged);
        ReadyGate.Unsubscribe(OnReady);
        floatObserver.RemoveAction(OnRetargetSignal);
    }

    [Inject]
    internal TargetRegistry TargetRegistry
    {
        private get
        {
            return targetRegistry;
        }

        set
        {
            targetRegistry = value;
        }
    }

    [Inject]
    internal TargetLinkIndex TargetLinkIndex
    {
        private get
        {
            return targetLinkIndex;
        }

        set
        {
            targetLinkIndex = value;
        }
    }

    [Inject]
    internal TargetingService TargetingService
    {
        private get
        {
            return targetingService;
        }

        set
        {
            targetingService = value;
        }
    }

    [Inject]
    internal WeaponStateController WeaponStateController
    {
        private get
        {
            return weaponStateController;
        }

        set
        {
            weaponStateController = value;
        }
    }

    [Inject]
    internal CommandBuilder CommandBuilder
    {
        private get
        {
            return commandBuilder;
        }

        set
        {
            commandBuilder = value;
        }
    }

    [Inject]
    internal InventoryEvents InventoryEvents
    {
        private get
        {
            return inventoryEvents;
        }

        set
        {
            inventoryEvents = value;
        }
    }

    [Inject]
    internal TargetHandlerRegistry TargetHandlerRegistry
    {
        private get
        {
            return targetHandlerRegistry;
        }

        set
        {
            targetHandlerRegistry = value;
        }
    }

    [Inject]
    internal ActiveTargetChecker ActiveTargetChecker
    {
        private get
        {
            return activeTargetChecker;
        }

        set
        {
            activeTargetChecker = value;
        }
    }

    [Inject]
    internal RigidbodyLocator RigidbodyLocator
    {
        private get
        {
            return rigidbodyLocator;
        }

        set
        {
            rigidbodyLocator = value;
        }
    }

    [Inject]
    internal MachineEventRelay MachineEventRelay
    {
        private get
        {
            return machineEventRelay;
        }

        set
        {
            machineEventRelay = value;
        }
    }

    [Inject]
    internal ReadyGate ReadyGate
    {
        private get
        {
            return readyGate;
        }

        set
        {
            readyGate = value;
        }
    }

    public Svelto.ECS.IEngineNodeDB nodesDB
    {
        set
        {
            nodesDb = value;
        }
    }

    /// <summary>
    /// Only aff nodes are passed to Add and Remove, and the casts in both rely on that.
    /// </summary>
    public System.Type[] AcceptedNodes()
    {
        return new System.Type[1]
        {
            typeof(aff)
        };
    }

    /// <summary>
    /// Skips nodes not owned by the local player. machineId and playerId are copied from the latest
    /// accepted node. nodesByDescriptor gets a new list for each new descriptor, so OnItemAdded can
    /// find settings for the selected item.
    /// </summary>
    public void Add(Svelto.ECS.INode a)
    {
        aff node = (aff)a;
        if (!node.mtg.IsOwnedByLocalPlayer())
        {
            return;
        }

        weaponNodes[node.ID] = node;
        machineId = node.mtg.GetOwnerPlayerId();
        playerId = node.mtg.GetPlayerId();
        List<aff> nodes;
        if (!nodesByDescriptor.TryGetValue(node.mti.itemDescriptor, out nodes))
        {
            nodesByDescriptor[node.mti.itemDescriptor] = nodes = new List<aff>();
        }

        nodes.Add(node);
    }

    /// <summary>
    /// Indexes nodesByDescriptor directly, so the node must have been added earlier; an unknown
    /// descriptor throws KeyNotFoundException.
    /// </summary>
    public void Remove(Svelto.ECS.INode a)
    {
        aff node = (aff)a;
        if (!node.mtg.IsOwnedByLocalPlayer())
        {
            return;
        }

        weaponNodes.Remove(node.ID);
        nodesByDescriptor[node.mti.itemDescriptor].Remove(node);
    }

    private Svelto.ECS.IEngineNodeDB GetNodesDB()
    {
        return nodesDb;
    }

    /// <summary>
    /// Does nothing until OnReady has set isReady and OnItemAdded or OnItemEnabled has set
    /// isLockOnActive.
    /// </summary>
    public void Tick(float deltaSec)
    {
        if (!isReady || !isLockOnActive)
        {
            return;
        }

        UpdateTargeting();
    }

    /// <summary>
    /// The value is ignored. A retarget is only queued at full lock (stage 3); UpdateTargeting then
    /// picks a new random block and clears the flag.
    /// </summary>
    private void OnRetargetSignal(ref float value)
    {
        if (lockStage != 3)
        {
            return;
        }

        retargetRequested = true;
    }

    private void OnReady()
    {
        isReady = true;
    }

    /// <summary>
    /// Drops the lock only when the changed player is the current target and a lock is in progress.
    /// </summary>
    private void OnPlayerChanged(ref int changedPlayerId)
    {
        if (targetPlayerId != changedPlayerId || !isLocking)
        {
            return;
        }

        ResetLock();
    }

    /// <summary>
    /// A shot with a visible, locked target state ends the lock, so the next one must start again
    /// from StartLock at stage 1.
    /// </summary>
    private void OnShotFired(WeaponTargetState state)
    {
        if (!state.isVisible || !state.isLocked || !isLocking)
        {
            return;
        }

        ResetLock();
    }

    /// <summary>
    /// Reacts only when the disabled item and the current item are both rocket launchers or both
    /// seekers. Lock-on is turned off, and ResetLock, with its notification, runs only if a stage
    /// above 0 was reached.
    /// </summary>
    private void OnItemDisabled(ref ItemDescriptor item)
    {
        if (currentDescriptor == null)
        {
            return;
        }

        if ((item.itemCategory != ItemCategory.RocketLauncher || currentDescriptor.itemCategory != ItemCategory.RocketLauncher) && (currentDescriptor.itemCategory != ItemCategory.Seeker || item.itemCategory != ItemCategory.Seeker))
        {
            return;
        }

        isLockOnActive = false;
        isLocking = isObstructed = false;
        if (lockStage <= 0)
        {
            return;
        }

        ResetLock();
    }

    /// <summary>
    /// Uses the same category pairing as OnItemDisabled to turn lock-on back on. The settings
    /// loaded by the last OnItemAdded are kept.
    /// </summary>
    private void OnItemEnabled(ref ItemDescriptor item)
    {
        if (currentDescriptor == null)
        {
            return;
        }

        if ((currentDescriptor.itemCategory == ItemCategory.RocketLauncher && item.itemCategory == ItemCategory.RocketLauncher) || (currentDescriptor.itemCategory == ItemCategory.Seeker && item.itemCategory == ItemCategory.Seeker))
        {
            isLockOnActive = true;
        }
    }

    private void UpdateTargeting()
    {
        // Every aim test casts from the screen centre, limited to maxRange and to the
        // drivable-surface layers.
        Ray ray = Camera.main.ScreenPointToRay(screenCenter);
        RaycastHit hit;
        bool hasHit = Physics.Raycast(ray.origin, ray.direction, out hit, maxRange, LayerMasks.DrivableSurfaceMask);
        bool isIgnored = false;
        // The loop runs IsIgnoredMachine on the same id each pass. So isIgnored ends as that
        // result when weaponNodes has entries, and stays false when it is empty.
        if (hasHit && LayerTargetMapper.GetTargetType(hit.collider.gameObject.layer) == TargetType.Player)
        {
            Transform hitTransform = hit.collider.gameObject.transform;
            int hitMachineId = GetMachineId(hitTransform);
            using (Dictionary<int, aff>.Enumerator enumerator = weaponNodes.GetEnumerator())
            {
                while (enumerator.MoveNext())
                    isIgnored = IsIgnoredMachine(hitMachineId);
            }
        }

        // With no lock, a direct hit on a non-ignored player machine starts one unless its player
        // is an ally. An allied hit returns without searching. A miss searches nearby targets only
        // when autoAcquireEnabled is set.
        if (!isLocking)
        {
            if (hasHit && LayerTargetMapper.GetTargetType(hit.collider.gameObject.layer) == TargetType.Player && !isIgnored)
            {
                Transform hitTransform = hit.collider.gameObject.transform;
                int hitMachineId = GetMachineId(hitTransform);
                int hitPlayerId = TargetLinkIndex.GetValue(TargetType.Player, hitMachineId);
                if (TargetingService.IsAlly(TargetType.Player, hitPlayerId))
                    return;
                StartLock(hitPlayerId, hitMachineId, ref hit, ref ray);
            }
            else if (autoAcquireEnabled)
                SearchNearbyTargets();
        }
        else if (!ActiveTargetChecker.IsActive(TargetType.Player, targetPlayerId))
        {
            // A target that is no longer active drops the lock before any block or obstruction
            // check.
            ResetLock();
        }
        else
        {
            // A targetMachineId of -1 means no target. When the target block is gone or a retarget
            // was asked for, a random active block is chosen, and this tick ends without
            // UpdateLock. Random.Range with ints excludes its max, so steps runs from 0 to
            // Count-1. For example, 5 blocks with steps 3 give the fourth block in set order. No
            // active blocks ends the lock.
            if ((targetBlock == null || targetBlock.IsDestroyed() || retargetRequested) && targetMachineId >= 0)
            {
                CubeWorld cubes = TargetHandlerRegistry.Get(TargetType.Player, targetMachineId);
                HashSet<Block> blocks = cubes.GetActiveBlocks();
                if (blocks.Count > 0)
                {
                    HashSet<Block>.Enumerator enumerator = blocks.GetEnumerator();
                    int steps = UnityEngine.Random.Range(0, blocks.Count);
                    enumerator.MoveNext();
                    for (int index = 0; index < steps; ++index)
                        enumerator.MoveNext();
                    targetBlock = enumerator.Current;
                    WeaponStateController.SetAimPoint(targetRigidbody.worldCenterOfMass);
                    if (lockStage == 3 && isLocking)
                        NotifyLockState(true);
                }
                else
                    ResetLock();
                retargetRequested = false;
                return;
            }

            // True means the lock still holds, and the ray is checked for another non-ignored
            // player machine in front. A new obstructor starts a loseTargetDelay timer, and the
            // same one still there when it runs out ends the lock. For example, with a delay of
            // 1.5 and a first sighting at 10 s, the lock ends on the first such tick at or after
            // 11.5 s. A non-player hit clears isObstructed.
            if (UpdateLock(hasHit, ref hit, ref ray, isIgnored) && hasHit)
            {
                if (LayerTargetMapper.GetTargetType(hit.collider.gameObject.layer) == TargetType.Player && !isIgnored)
                {
                    int hitMachineId = GetMachineId(hit.collider.gameObject.transform);
                    if (hitMachineId != targetMachineId)
                    {
                        if (!isObstructed || obstructingMachineId != hitMachineId)
                        {
                            isObstructed = true;
                            obstructionEndTime = Time.timeSinceLevelLoad + loseTargetDelay;
                            obstructingMachineId = hitMachineId;
                        }
                        else if (Time.timeSinceLevelLoad >= obstructionEndTime)
                            ResetLock();
                    }
                }
                else
                    isObstructed = false;
            }
        }
    }

    /// <summary>
    /// Looks for an enemy near the view direction when nothing is under the ray. Each active,
    /// non-ignored player from aanr inside the aim cone is inserted into candidates sorted by
    /// alignment, highest first, with ties after the earlier entry. A ray is cast along each
    /// candidate direction in that order. The first ray that hits a non-allied player machine
    /// starts the lock, and that machine need not be the candidate.
    /// </summary>
    private void SearchNearbyTargets()
    {
        List<int> playerIds = TargetingService.aanr(TargetType.Player);
        Ray ray = Camera.main.ScreenPointToRay(screenCenter);
        Vector3 origin = ray.origin;
        Vector3 normalized = ray.direction.normalized;
        for (int index = 0; index < playerIds.Count; ++index)
        {
            int candidatePlayerId = playerIds[index];
            // GetSecondaryValue is used here to get a machine id from a player id, whereas
            // GetValue elsewhere turns a machine id into a player id.
            int candidateMachineId = TargetLinkIndex.GetSecondaryValue(TargetType.Player, candidatePlayerId);
            bool isIgnored = IsIgnoredMachine(candidateMachineId);
            if (ActiveTargetChecker.IsActive(TargetType.Player, candidatePlayerId) && !isIgnored)
            {
                Rigidbody rigidbody = RigidbodyLocator.GetRigidbody(TargetType.Player, candidateMachineId);
                Vector3 toTarget = (rigidbody.worldCenterOfMass - origin).normalized;
                // Both vectors are unit length, so alignment is the cosine of the angle off the
                // view direction. For example, a minAimDot of 0.95 accepts targets within about 18
                // degrees.
                float alignment = Vector3.Dot(normalized, toTarget);
                if (alignment > minAimDot)
                {
                    TargetCandidate candidate = new TargetCandidate(toTarget, alignment);
                    bool append = true;
                    for (int slot = 0; slot < candidates.Count; ++slot)
                    {
                        // Example: alignments arriving as 0.97, 0.99, 0.98 end up ordered 0.99,
                        // 0.98, 0.97.
                        if (candidates[slot].alignment < alignment)
                        {
                            candidates.Insert(slot, candidate);
                            append = false;
                            break;
                        }
                    }

                    if (append)
                    {
                        candidates.Add(candidate);
                    }
                }
            }
        }

        if (candidates.Count <= 0)
        {
            return;
        }

        for (int index = 0; index < candidates.Count; ++index)
        {
            RaycastHit raycastHit;
            if (Physics.Raycast(ray.origin, candidates[index].direction, out raycastHit, maxRange, LayerMasks.DrivableSurfaceMask) && LayerTargetMapper.GetTargetType(raycastHit.collider.gameObject.layer) == TargetType.Player)
            {
                Transform hitTransform = raycastHit.collider.gameObject.transform;
                int hitMachineId = GetMachineId(hitTransform);
                int hitPlayerId = TargetLinkIndex.GetValue(TargetType.Player, hitMachineId);
                if (!TargetingService.IsAlly(TargetType.Player, hitPlayerId))
                {
                    StartLock(hitPlayerId, hitMachineId, ref raycastHit, ref ray);
                    break;
                }
            }
        }

        // candidates is a shared field, so it is emptied for the next search.
        candidates.Clear();
    }

    /// <summary>
    /// True only when the node DB holds a MachineEntityNode2 for this id and its ownership flag is
    /// false. An unknown id is never ignored.
    /// </summary>
    private bool IsIgnoredMachine(int candidateMachineId)
    {
        MachineEntityNode2 node;
        if (GetNodesDB().QueryNode(candidateMachineId, out node))
        {
            return !node.ownership.GetFlag();
        }

        return false;
    }

    /// <summary>
    /// Returns whether the lock holds this tick. A ray hit on the target machine with a block found
    /// by the voxel scan counts as a direct hit and refreshes targetBlock and targetRigidbody.
    /// Otherwise it measures alignment to the target block and casts toward it. A hit on a
    /// non-player surface or on a different machine marks the target obscured. That cast is skipped
    /// when the target is on the marker layer.
    /// </summary>
    private bool UpdateLock(bool hasHit, ref RaycastHit hit, ref Ray ray, bool isIgnored)
    {
        bool isObscured = false;
        bool hitTarget = false;
        float alignment = 1f;
        if (hasHit && LayerTargetMapper.GetTargetType(hit.collider.gameObject.layer) == TargetType.Player)
        {
            int hitMachineId = GetMachineId(hit.collider.gameObject.transform);
            Block block;
            if (hitMachineId == targetMachineId && TryFindTargetBlock(ref hit, ref ray, hitMachineId, out block))
            {
                targetBlock = block;
                targetRigidbody = hit.collider.attachedRigidbody;
                hitTarget = true;
            }
        }

        if (!hitTarget)
        {
            Ray centerRay = Camera.main.ScreenPointToRay(screenCenter);
            Vector3 normalized = (GetTargetBlockPosition() - centerRay.origin).normalized;
            alignment = Vector3.Dot(centerRay.direction.normalized, normalized);
            RaycastHit raycastHit;
            if (targetRigidbody.gameObject.layer != LayerMasks.MarkerLayerIndex && Physics.Raycast(centerRay.origin, normalized, out raycastHit, maxRange, LayerMasks.DrivableSurfaceMask))
            {
                TargetType layerType = LayerTargetMapper.GetTargetType(raycastHit.collider.gameObject.layer);
                if (layerType == TargetType.Player)
                {
                    int obstacleMachineId = GetMachineId(raycastHit.collider.gameObject.transform);
                    if (obstacleMachineId != targetMachineId)
                        isObscured = true;
                }
                else
                    isObscured = true;
            }
        }

        WeaponStateController.SetAimPoint(targetRigidbody.worldCenterOfMass);
        float sqrDistance = Vector3.SqrMagnitude(targetRigidbody.worldCenterOfMass - ray.origin);
        // Because && binds before ||, the lock holds on a direct hit, or when the target is
        // unobscured, inside the aim cone and within maxRange (compared squared). A visible target
        // that is an ignored machine never advances and falls through to the hold check.
        if (hitTarget || !isObscured && alignment > minAimDot && sqrDistance <= maxRange * maxRange)
        {
            if (!isIgnored)
            {
                // Advances at most one stage per call, spaced lockTime/2 apart. With lockTime 2
                // and StartLock at 5 s, stage 2 comes on the first tick after 6 s and stage 3
                // after about 7 s.
                if (lockStage < 3 && Time.timeSinceLevelLoad > nextStageTime)
                {
                    nextStageTime = Time.timeSinceLevelLoad + lockTime / 2f;
                    ++lockStage;
                    WeaponStateController.SetAmmoCount(lockStage);
                    NotifyLockState(false);
                }

                // Each held tick at stage 3 pushes lockHoldEndTime forward. After sight is lost,
                // the lock survives for lockHoldDuration as long as nothing obscures it.
                if (lockStage == 3)
                    lockHoldEndTime = Time.timeSinceLevelLoad + lockHoldDuration;
                return true;
            }
        }

        if (!isObscured && Time.timeSinceLevelLoad < lockHoldEndTime)
            return true;
        ResetLock();
        return false;
    }

    /// <summary>
    /// Does nothing unless the voxel scan finds a block on the hit machine. The target fields are
    /// set before NotifyLockState because it reads targetBlock.
    /// </summary>
    private void StartLock(int newPlayerId, int newMachineId, ref RaycastHit hit, ref Ray ray)
    {
        Block block;
        if (!TryFindTargetBlock(ref hit, ref ray, newMachineId, out block))
            return;
        targetBlock = block;
        targetPlayerId = newPlayerId;
        targetMachineId = newMachineId;
        targetRigidbody = hit.collider.attachedRigidbody;
        nextStageTime = Time.timeSinceLevelLoad + lockTime / 2f;
        isLocking = true;
        lockStage = 1;
        NotifyLockState(false);
        WeaponStateController.SetAimPoint(GetTargetBlockPosition());
        WeaponStateController.SetAmmoCount(lockStage);
    }

    /// <summary>
    /// Setting targetMachineId to -1 turns off the retarget branch. targetBlock and targetPlayerId
    /// are kept, so the stage 0 notification still names the last target.
    /// </summary>
    private void ResetLock()
    {
        isLocking = isObstructed = false;
        lockStage = 0;
        targetMachineId = -1;
        WeaponStateController.SetAmmoCount(lockStage);
        NotifyLockState(false);
    }

    /// <summary>
    /// The single command built in OnDependenciesInjected is refilled and sent only when forced,
    /// when notifyEveryStage is set, or at stage 3 or 0. The event goes out on every call and is
    /// marked locked only at stage 3.
    /// </summary>
    private void NotifyLockState(bool forceCommand)
    {
        if (forceCommand || notifyEveryStage || lockStage == 3 || lockStage == 0)
        {
            ItemSerializable command = new ItemSerializable(machineId, targetPlayerId, lockStage, targetBlock.position, currentCategory);
            lockCommand.Inject(command);
            lockCommand.Execute();
        }

        GameEventData eventData = new GameEventData(machineId, targetPlayerId, targetMachineId, lockStage == 3, targetBlock.position);
        targetingEventObservable.Dispatch(ref eventData);
    }

    /// <summary>
    /// Ignored for other owners and before any weapon node is recorded. Any lock is cleared first,
    /// and categories other than rocket launcher and seeker turn lock-on off. Settings come from
    /// the first node for this descriptor; with no such node, the earlier settings and
    /// isLockOnActive stay as they were.
    /// </summary>
    private void OnItemAdded(int ownerId, ItemDescriptor descriptor)
    {
        if (ownerId != playerId || weaponNodes.Count <= 0)
        {
            return;
        }

        isLocking = isObstructed = false;
        if (lockStage > 0)
        {
            ResetLock();
        }

        currentDescriptor = descriptor;
        currentCategory = descriptor.itemCategory;
        if (currentCategory != ItemCategory.RocketLauncher && currentCategory != ItemCategory.Seeker)
        {
            isLockOnActive = false;
            return;
        }

        List<aff> nodes;
        if (!nodesByDescriptor.TryGetValue(descriptor, out nodes) || nodes.Count == 0)
        {
            return;
        }

        aff node = nodes[0];
        cyi settings = node.mtf;
        maxRange = node.mth.maxRange;
        lockTime = settings.GetLockTime();
        loseTargetDelay = settings.GetLoseTargetDelay();
        minAimDot = settings.GetMinAimDot();
        lockHoldDuration = settings.GetLockHoldDuration();
        autoAcquireEnabled = settings.GetAutoAcquireEnabled();
        notifyEveryStage = settings.GetNotifyEveryStage();
        isLockOnActive = true;
    }

    /// <summary>
    /// All hit handling maps a collider to its root object and then to a machine id through
    /// TargetRegistry.
    /// </summary>
    private int GetMachineId(Transform hitTransform)
    {
        return TargetRegistry.GetId(TargetType.Player, ObjectUtilities.GetRootObject(hitTransform));
    }

    /// <summary>
    /// Fills the reused scanRequest with the hit point, the machine's rigidbody, the ray, maxRange
    /// and the machine's cubes. The scanner writes into a one-slot array, and the block comes from
    /// the coordinates of that first hit point. A count of 0 or less means no block.
    /// </summary>
    private bool TryFindTargetBlock(ref RaycastHit hit, ref Ray ray, int candidateMachineId, out Block block)
    {
        CubeWorld cubes = TargetHandlerRegistry.Get(TargetType.Player, candidateMachineId);
        Rigidbody rigidbody = RigidbodyLocator.GetRigidbody(TargetType.Player, candidateMachineId);
        scanRequest.Configure(hit.point, rigidbody, ray.origin, ray.direction, maxRange, cubes, TargetType.Player, new Byte3?());
        HitPoint[] hitPoints = new HitPoint[1];
        int count = VoxelScanner.ScanVoxels(scanRequest, hitPoints);
        if (count <= 0)
        {
            block = null;
            return false;
        }

        block = cubes.GetCubeEntry(hitPoints[0].kgl.Coordinates).GetBlock();
        return true;
    }

    /// <summary>
    /// Converts the block's grid position to a local offset, rotates it by the rigidbody's rotation
    /// and adds the rigidbody position.
    /// </summary>
    private Vector3 GetTargetBlockPosition()
    {
        return targetRigidbody.position + targetRigidbody.rotation * GridConversion.ByteToWorldPosition(targetBlock.position, TargetType.Player);
    }

    /// <summary>
    /// direction is the unit vector from the ray origin to a candidate's centre of mass; alignment
    /// is its dot product with the view direction.
    /// </summary>
    private struct TargetCandidate
    {
        public Vector3 direction;

        public float alignment;

        public TargetCandidate(Vector3 direction, float alignment)
        {
            this.direction = direction;
            this.alignment = alignment;
        }
    }

    private int machineId;

    private ItemCategory currentCategory;

    private int playerId;

    private bool isLockOnActive;

    /// <summary>
    /// 0 is no lock, 1 and 2 are partial, and 3 is full lock. The same value is passed to
    /// SetAmmoCount.
    /// </summary>
    private int lockStage;

    private int targetPlayerId;

    private Block targetBlock;

    private Rigidbody targetRigidbody;

    private float maxRange;

    private float lockTime;

    private float loseTargetDelay;

    private float lockHoldDuration;

    private bool autoAcquireEnabled;

    private bool notifyEveryStage;

    private float minAimDot;

    private bool isLocking;

    /// <summary>
    /// nextStageTime, lockHoldEndTime and obstructionEndTime hold Time.timeSinceLevelLoad values in
    /// seconds.
    /// </summary>
    private float nextStageTime;

    private float lockHoldEndTime;

    private int obstructingMachineId;

    private bool isObstructed;

    private float obstructionEndTime;

    private Dictionary<int, aff> weaponNodes;

    private bool isReady;

    private bool retargetRequested;

    private bxm lockCommand;

    private ItemDescriptor currentDescriptor;

    private GameEventObservable2 targetingEventObservable;

    private ItemDisabledSource itemDisabledSource;

    private ItemDescriptorObserver itemDescriptorObserver;

    private PlayerCountObserver playerCountObserver;

    private FloatObserver floatObserver;

    private TargetRegistry targetRegistry;

    private TargetLinkIndex targetLinkIndex;

    private TargetingService targetingService;

    private WeaponStateController weaponStateController;

    private CommandBuilder commandBuilder;

    private InventoryEvents inventoryEvents;

    private TargetHandlerRegistry targetHandlerRegistry;

    private ActiveTargetChecker activeTargetChecker;

    private RigidbodyLocator rigidbodyLocator;

    private MachineEventRelay machineEventRelay;

    private ReadyGate readyGate;

    private Svelto.ECS.IEngineNodeDB nodesDb;

    private int targetMachineId = -1;

    /// <summary>
    /// Computed once from the screen size when the engine is constructed.
    /// </summary>
    private Vector3 screenCenter = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);

    private VoxelScanner.ScanRequest scanRequest = new VoxelScanner.ScanRequest();

    private Dictionary<ItemDescriptor, List<aff>> nodesByDescriptor = new Dictionary<ItemDescriptor, List<aff>>(24);

    private FasterList<TargetCandidate> candidates = new FasterList<TargetCandidate>(12);
}
