/*
 * Drives the nano beam visuals for weapon entities. When a node is added, it preallocates pooled
 * hit effects, creates the beam under the first muzzle and wires effects and audio into the gfx
 * controller. Firing starts from a cube-type message or from the node's fire event, which records
 * a next-shot time and adds the entity to the active set. Each Tick re-raycasts every active beam
 * and stops locally owned beams whose time has passed; for local weapons, stopping also sends a
 * beam command. Hit events take their effects from the pool.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using Svelto.ECS;
using Svelto.Context;
using Svelto.IoC;
using Svelto.Observer;
using Svelto.Ticker;
using Simulation.Hardware.Weapons;
using Simulation.Hardware.Weapons.Nano;

sealed class NanoBeamOnUseEngine : SingleNodeEngine<RemotePlayerNode>, IWaitForFrameworkDestruction, IQueryableNodeEngine, IInjectionListener, ITickable
{
    /// <summary>
    /// Subscribes to the three observers at once; OnFrameworkDestroyed removes the same actions.
    /// The pool factory delegate is created once, so every Pool call receives the same instance.
    /// </summary>
    public NanoBeamOnUseEngine(IntegerObserver stopFiringObserver, EventObserver cubeTypeObserver, ShotFiredObserver shotFiredObserver)
    {
        CreateLaserInstanceActionFunc = LaserInstance;
        _stopFiringObserver = stopFiringObserver;
        _cubeTypeObserver = cubeTypeObserver;
        _shotFiredObserver = shotFiredObserver;
        _stopFiringObserver.AddAction(OnClipEmpty);
        _cubeTypeObserver.AddAction(OnCubeTypeMessage);
        _shotFiredObserver.AddAction(OnShotFired);
    }

    /// <summary>
    /// Uses CommandFactory and ItemRegistry, so it relies on the [Inject] properties already being
    /// set.
    /// </summary>
    void IInjectionListener.OnDependenciesInjected()
    {
        _beamCommand = CommandFactory.Build<BeamCommand>();
        ItemRegistry.AddItemAddedListener(new Action<int, ItemDescriptor>(OnItemAdded));
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        _stopFiringObserver.RemoveAction(OnClipEmpty);
        _cubeTypeObserver.RemoveAction(OnCubeTypeMessage);
        _shotFiredObserver.RemoveAction(OnShotFired);
        // Delegate removal compares target and method, so this new delegate still unsubscribes the
        // one added at injection.
        ItemRegistry.RemoveItemAddedListener(new Action<int, ItemDescriptor>(OnItemAdded));
    }

    //cache field injection from the context for fast access
    [Inject]
    internal GameObjectPool Pool
    { get => _pool; private set => _pool = value; }

    [Inject]
    internal TargetRegistry Layers
    { get => _layers; private set => _layers = value; }

    [Inject]
    internal TargetingService PhysicsSettings
    { get => _physicsSettings; private set => _physicsSettings = value; }

    [Inject]
    internal TargetLinkIndex ShieldSettings
    { get => _shieldSettings; private set => _shieldSettings = value; }

    [Inject]
    internal TargetHandlerRegistry SurfaceLookup
    { get => _surfaceLookup; private set => _surfaceLookup = value; }

    [Inject]
    internal IPlayerValidator TargetFilter
    { get => _targetFilter; private set => _targetFilter = value; }

    [Inject]
    internal InventoryEvents ItemRegistry
    { get => _itemRegistry; private set => _itemRegistry = value; }

    [Inject]
    internal CommandBuilder CommandFactory
    { get => _commandFactory; private set => _commandFactory = value; }

    public IEngineNodeDB nodesDB { set => _nodesDB = value; }

    /// <summary>
    /// Timed-out beams are queued instead of stopped inside the first loop, because OnClipEmpty
    /// removes entries from _entitiesIdViews while it is being enumerated. The queue is cleared
    /// afterwards, so each entity is stopped once per tick.
    /// </summary>
    public void Tick(float deltaSec)
    {
        foreach (var entry in _entitiesIdViews)
        {
            UpdateFiring(entry.Key);
        }

        for (var i = 0; i < _entitiesToStopDestroyBeam.Count; i++)
        {
            var entityId = _entitiesToStopDestroyBeam[i];
            OnClipEmpty(ref entityId);
        }
        _entitiesToStopDestroyBeam.Clear();
    }

    /// <summary>
    /// Maps the node's item descriptor to the node, so hit events that carry that descriptor can
    /// find their effect prefabs; a later node with the same descriptor replaces the earlier one.
    /// The gfx objects are created before the events are subscribed.
    /// </summary>
    protected override void Add(RemotePlayerNode node)
    {
        _descTest[node.transform.itemDescriptor] = node;
        CreateGfxObject(node);

        node.controller.GetHitEnemy().subscribers += SpawnHitEffect;
        node.roster.GetFireEvent().subscribers += OnSpawnProjectileRequest;
        node.badge.OnSetChanged().NotifyOnDataChange(OnOverheatedStateChanged);
    }

    /// <summary>
    /// Detaches the same three handlers that Add attached and takes the entity out of the active
    /// beam set.
    /// </summary>
    protected override void Remove(RemotePlayerNode node)
    {
        int entityId = node.ID;

        node.controller.GetHitEnemy().subscribers -= SpawnHitEffect;
        node.roster.GetFireEvent().subscribers -= OnSpawnProjectileRequest;
        node.badge.OnSetChanged().StopNotifyOnDataChange(OnOverheatedStateChanged);

        if (_entitiesIdViews.ContainsKey(entityId))
            _entitiesIdViews.Remove(entityId);
    }

    /// <summary>
    /// Whatever entity received the item, this stops every active beam on a locally owned weapon
    /// and sends a beam command for each one.
    /// </summary>
    void OnItemAdded(int entityId, ItemDescriptor itemDescriptor)
    {
        var nodes = _nodesDB.QueryNodes<RemotePlayerNode>();
        for (int i = 0; i < nodes.Count; i++)
        {
            var node = nodes[i];
            int nodeId = node.ID;
            if (node.presence.weaponOwnedByMe && _entitiesIdViews.ContainsKey(nodeId))
                OnClipEmpty(ref nodeId);
        }
    }

    /// <summary>
    /// Only a change to not overheated stops an active beam; becoming overheated does nothing here.
    /// </summary>
    void OnOverheatedStateChanged(int entityId, bool isOverheated)
    {
        if (isOverheated == false)
        {
            if (_entitiesIdViews.ContainsKey(entityId))
                OnClipEmpty(ref entityId);
        }
    }

    /// <summary>
    /// Only non-local hits on players from a tracked item descriptor spawn an effect. The
    /// ContainsKey check matters because SpawnHitEffect indexes _descTest directly, which throws on
    /// an unknown key.
    /// </summary>
    void OnShotFired(ref HitInfo hitInfo)
    {
        ItemDescriptor itemDescriptor = hitInfo.Item;
        if (_descTest.ContainsKey(itemDescriptor) && hitInfo.TargetKind == TargetType.Player && hitInfo.IsLocal == false)
            SpawnHitEffect(null, hitInfo);
    }

    void OnCubeTypeMessage(ref CubeTypeMessage message)
    {
        StartFiring(message.nodeId);
    }

    void OnSpawnProjectileRequest(IHealthSource source, int entityId)
    {
        StartFiring(entityId);
    }

    /// <summary>
    /// Sets the next shot time to now plus the trail scale: at 10.0 seconds since level load with a
    /// scale of 0.5, a locally owned beam is queued to stop on the first tick after 10.5. Unknown
    /// IDs are ignored, and an entity that is already active gets a new time and another StartBeam
    /// call.
    /// </summary>
    void StartFiring(int entityId)
    {
        RemotePlayerNode node;
        if (_nodesDB.QueryNode(entityId, out node))
        {
            node.footprint.SetNextShotTime(Time.timeSinceLevelLoad + node.trail.GetScale());
            UpdateBeamEffects(true, false, node);
            if (_entitiesIdViews.ContainsKey(entityId) == false)
                _entitiesIdViews.Add(entityId, node);
        }
    }

    /// <summary>
    /// For locally owned weapons, sends the weapon slot and grid position through the shared
    /// BeamCommand before stopping the visuals. _hitBeamData is a single reused message, so each
    /// call overwrites its payload.
    /// </summary>
    void OnClipEmpty(ref int entityId)
    {
        RemotePlayerNode node;
        if (_nodesDB.QueryNode(entityId, out node))
        {
            if (node.presence.weaponOwnedByMe)
            {
                _hitBeamData.SetPayload(node.presence.GetWeaponSlot(), node.animator.GetGridPosition());
                _beamCommand.Inject(_hitBeamData);
                _beamCommand.Execute();
            }

            UpdateBeamEffects(false, true, node);
            _entitiesIdViews.Remove(entityId);
        }
    }

    /// <summary>
    /// Beams that are not locally owned never time out here; they keep updating every tick until
    /// something calls OnClipEmpty.
    /// </summary>
    void UpdateFiring(int entityId)
    {
        RemotePlayerNode node;
        if (_nodesDB.QueryNode(entityId, out node))
        {
            if (node.presence.weaponOwnedByMe && Time.timeSinceLevelLoad > node.footprint.GetNextShotTime())
                _entitiesToStopDestroyBeam.Add(entityId);
            else
                UpdateBeamEffects(false, false, node);
        }
    }

    /// <param name="started">true when the beam starts firing.</param>
    /// <param name="ended">true when the beam stops firing.</param>
    void UpdateBeamEffects(bool started, bool ended, RemotePlayerNode node)
    {
        // Raycasts from the first muzzle along the aim transform's forward direction, up to the
        // weapon's maximum range.
        var beamResult = new BeamResult();
        beamResult.started = started;
        beamResult.stopped = ended;

        var ray = new TargetRaycaster.TargetRay();
        ray.Origin = node.audio.GetMuzzleTransforms()[0].position;
        ray.Direction = node.chat.GetAimTransform().forward;
        ray.MaxDistance = node.voice.maxRange;

        var hit = new HitPoint();
        FindBeamTarget(node.presence, ref ray, ref hit, ref beamResult);

        // On a miss, the length becomes the distance to the aim-assist point: an origin at (0,0,0)
        // and an aim point at (0,0,30) give a 30 unit beam.
        float distanceToBeamSource = Vector3.Distance(hit.point, ray.Origin);
        if (beamResult.didHit == false)
            distanceToBeamSource = Vector3.Distance(ray.Origin, node.rank.GetAimAssist().aimPoint);

        Block hitCube = null;
        CubeWorld cubeWorld = null;
        // The struck cube is looked up only for unprotected player targets; otherwise hitCube
        // stays null.
        if (beamResult.hitMachine && beamResult.isProtected == false)
        {
            cubeWorld = SurfaceLookup.Get(hit.targetType, hit.targetId);
            hitCube = CubeFaceHelper.GetCubeAtPosition(hit.kgl.Coordinates, cubeWorld);
        }

        UpdateBeamGfx(node, ref beamResult, hit.normal, distanceToBeamSource, hitCube);
    }

    /// <summary>
    /// The end point is muzzle plus aim direction times distance. started is checked before
    /// stopped, so a call with both set starts the beam.
    /// </summary>
    void UpdateBeamGfx(RemotePlayerNode node, ref BeamResult beamResult, Vector3 hitNormal, float distanceToBeamSource, Block hitCube)
    {
        Vector3 beamSourcePosition = node.audio.GetMuzzleTransforms()[0].position;
        Vector3 beamEndPosition = beamSourcePosition + node.chat.GetAimTransform().forward * distanceToBeamSource;

        if (beamResult.started)
            node.emotes.GetGfxController().StartBeam(beamEndPosition, distanceToBeamSource, ref beamResult, hitNormal);
        else if (beamResult.stopped)
            node.emotes.GetGfxController().StopBeam();
        else
            node.emotes.GetGfxController().UpdateBeam(beamEndPosition, distanceToBeamSource, ref beamResult, hitNormal);
    }

    /// <summary>
    /// Clears the result flags first, so a miss leaves didHit, hitMachine and isValidTarget false
    /// and the type Environment. Locally owned weapons query with the secondary tag and all others
    /// with the primary tag; the team and the shield-skip setting come from the weapon's
    /// ChunkState.
    /// </summary>
    void FindBeamTarget(ChunkState presence, ref TargetRaycaster.TargetRay ray, ref HitPoint hit, ref BeamResult beamResult)
    {
        beamResult.didHit = false;
        beamResult.isValidTarget = false;
        beamResult.hitMachine = false;
        beamResult.targetType = TargetType.Environment;

        var query = new TargetRaycaster.TargetQuery();
        query.IdResolver = Layers;
        query.TeamChecker = PhysicsSettings;
        query.IdMapper = ShieldSettings;
        query.ItemCatalog = SurfaceLookup;
        string tag;
        if (presence.weaponOwnedByMe)
            tag = TargetRaycaster.SecondaryTag;
        else
            tag = TargetRaycaster.PrimaryTag;

        query.Tag = tag;
        query.Team = presence.ownerTeam;
        query.SkipShields = presence.GetSkipShields();

        bool didHit = TargetRaycaster.FindTarget(ref ray, ref query, ref hit);
        if (didHit)
        {
            beamResult.didHit = true;
            beamResult.targetType = hit.targetType;
            if (hit.targetType == TargetType.Player)
            {
                beamResult.hitMachine = true;
                beamResult.isProtected = hit.isProtected;

                // A player target that is not in the node database counts as alive. isValidTarget
                // is set only if the hit can damage, the target is alive and the validator accepts
                // it.
                bool isAlive = true;
                MachineEntityNode2 machineNode;
                if (_nodesDB.QueryNode(hit.targetId, out machineNode))
                    isAlive = machineNode.ownership.GetFlag();

                if (hit.canDamage && isAlive)
                    beamResult.isValidTarget = TargetFilter.IsValidTarget(TargetType.Player, hit.targetId);
            }
        }
    }

    /// <summary>
    /// Damaging hits use the first avatar object as the effect prefab, and other hits use the
    /// second.
    /// </summary>
    void SpawnHitEffect(Crew crew, HitInfo hitInfo)
    {
        var node = _descTest[hitInfo.Item];
        GameObject effectPrefab;
        if (hitInfo.HasDamage)
            effectPrefab = node.avatar.GetFirstObject();
        else
            effectPrefab = node.avatar.GetSecondObject();

        PlaceEffect(GetPooledEffect(effectPrefab), hitInfo.Position, hitInfo.Rotation);
    }

    /// <summary>
    /// _myGameObject must be set before Pool.Use, because LaserInstance reads that field whenever
    /// the pool needs a new instance of the prefab named here.
    /// </summary>
    GameObject GetPooledEffect(GameObject effectPrefab)
    {
        _myGameObject = effectPrefab;
        return Pool.Use(_myGameObject.name, CreateLaserInstanceActionFunc);
    }

    void PlaceEffect(GameObject effect, Vector3 position, Quaternion rotation)
    {
        if (effect != null)
        {
            effect.SetActive(true);
            effect.transform.position = position;
            effect.transform.rotation = rotation;
        }
    }

    /// <summary>
    /// Preallocates two pooled hit effects under the prefab's name, using the first avatar object
    /// for locally owned weapons and the second for others. The beam instance is parented to the
    /// first muzzle with an identity local transform, so it follows the muzzle.
    /// </summary>
    void CreateGfxObject(RemotePlayerNode entry)
    {
        bool isEntityPlayer = entry.presence.weaponOwnedByMe;

        _myGameObject = isEntityPlayer ? entry.avatar.GetFirstObject() : entry.avatar.GetSecondObject();
        Pool.Preallocate(_myGameObject.name, 2, CreateLaserInstanceActionFunc);

        //beam
        GameObject laserPrefab = isEntityPlayer ? entry.ping.GetBeamPrefab() : entry.ping.GetBeamPrefabEnemy();
        GameObject laserInstance = GameObjectPool.CreateGameObjectFromPrefab(laserPrefab);
        laserInstance.transform.parent = entry.audio.GetMuzzleTransforms()[0];
        laserInstance.transform.localPosition = Vector3.zero;
        laserInstance.transform.localRotation = Quaternion.identity;
        laserInstance.transform.localScale = Vector3.one;
        entry.emotes.SetGfxController(laserInstance.GetComponent<NanoBeamGfxController>());
        entry.emotes.GetGfxController().MaxRange = entry.voice.maxRange;

        SetupBeamEffects(entry);
    }

    /// <summary>
    /// InitialiseBeamEffects is called only after every effect object and audio clip has been
    /// assigned to the controller.
    /// </summary>
    void SetupBeamEffects(RemotePlayerNode entry)
    {
        bool isEntityPlayer = entry.presence.weaponOwnedByMe;
        Transform beamShootTransform = entry.audio.GetMuzzleTransforms()[0];

        //fx
        GameObject newObjectResult = CreateLaserBeamEffectInstance(beamShootTransform, entry.lobby.GetImpactSelfPrefab());
        entry.emotes.GetGfxController().HitSelfEffect = newObjectResult;

        newObjectResult = CreateLaserBeamEffectInstance(beamShootTransform, entry.settings.GetPrefab());
        entry.emotes.GetGfxController().DustImpactEffect = newObjectResult;

        GameObject muzzleFlashPrefab;
        if (isEntityPlayer)
            muzzleFlashPrefab = entry.audio.GetMuzzleFlashMe();
        else
            muzzleFlashPrefab = entry.audio.GetMuzzleFlash();

        newObjectResult = CreateLaserBeamEffectInstance(beamShootTransform, muzzleFlashPrefab);
        entry.emotes.GetGfxController().MuzzleFlashAttack = newObjectResult;

        //sound
        entry.emotes.GetGfxController().LaserStart = entry.clan.GetLaserStartAudio();
        entry.emotes.GetGfxController().LaserEnd = entry.clan.GetLaserEndAudio();
        entry.emotes.GetGfxController().LaserLoop = entry.clan.GetLaserLoopAudio();

        entry.emotes.GetGfxController().DisruptorStart = entry.clan.GetDisruptorStartAudio();
        entry.emotes.GetGfxController().DisruptorEnd = entry.clan.GetDisruptorEndAudio();
        entry.emotes.GetGfxController().DisruptorLoop = entry.clan.GetDisruptorLoopAudio();

        entry.emotes.GetGfxController().AudioHitGround = entry.clan.GetHitGroundAudio();

        entry.emotes.GetGfxController().InitialiseBeamEffects();
    }

    /// <summary>
    /// Creates an inactive child at the parent's origin with unit scale.
    /// </summary>
    GameObject CreateLaserBeamEffectInstance(Transform parent, GameObject objToInstantiate)
    {
        GameObject spawnedLaserObject = GameObjectPool.CreateGameObjectFromPrefab(objToInstantiate);
        spawnedLaserObject.transform.parent = parent;
        spawnedLaserObject.transform.localPosition = Vector3.zero;
        spawnedLaserObject.transform.localRotation = Quaternion.identity;
        spawnedLaserObject.transform.localScale = Vector3.one;
        spawnedLaserObject.SetActive(false);
        return spawnedLaserObject;
    }

    /// <summary>
    /// Pool factory that wraps whichever prefab _myGameObject holds at the moment it is called.
    /// </summary>
    GameObject LaserInstance()
    {
        return Pool.AddRecycleOnDisableForGameObject(_myGameObject, true, true);
    }

    readonly System.Func<GameObject> CreateLaserInstanceActionFunc;
    readonly Dictionary<int, RemotePlayerNode> _entitiesIdViews = new Dictionary<int, RemotePlayerNode>(12);
    /// <summary>
    /// Item descriptor to node, used by hit handlers to pick their effect prefabs.
    /// </summary>
    readonly Dictionary<ItemDescriptor, RemotePlayerNode> _descTest = new Dictionary<ItemDescriptor, RemotePlayerNode>();
    /// <summary>
    /// Entities found past their shot time during the current Tick; they are stopped and cleared at
    /// the end of it.
    /// </summary>
    readonly Svelto.DataStructures.FasterList<int> _entitiesToStopDestroyBeam = new Svelto.DataStructures.FasterList<int>(10);
    readonly WeaponFireMessage _hitBeamData = new WeaponFireMessage();

    /// <summary>
    /// Scratch prefab reference shared by CreateGfxObject, GetPooledEffect and LaserInstance.
    /// </summary>
    GameObject _myGameObject;

    BeamCommand _beamCommand;

    readonly IntegerObserver _stopFiringObserver;
    readonly EventObserver _cubeTypeObserver;
    readonly ShotFiredObserver _shotFiredObserver;

    IEngineNodeDB _nodesDB;

    GameObjectPool _pool;
    TargetRegistry _layers;
    TargetingService _physicsSettings;
    TargetLinkIndex _shieldSettings;
    TargetHandlerRegistry _surfaceLookup;
    IPlayerValidator _targetFilter;
    InventoryEvents _itemRegistry;
    CommandBuilder _commandFactory;
}
