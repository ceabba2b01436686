/*
 * Places another player's machine in the scene and hooks it into the targeting, input, effect and
 * entity systems. SpawnRemoteMachine is the entry point: it fetches the machine state by name,
 * attaches remote input wrappers and strips wheels, registers targets and ownership, activates the
 * root and grounds its pose. It then highlights the machine, applies the pose and ticker, raises a
 * tutorial step and publishes the name with the instance id. Every collaborator arrives through an
 * [Inject] setter, so all of them must be set before a spawn. Target ids come from
 * TargetLinkIndex: the even key for the main machine and the odd key for an optional secondary
 * one.
 */
using System.Collections.Generic;
using Svelto.ECS;
using UnityEngine;
using Simulation;
using Simulation.Hardware;
using Simulation.Hardware.Movement;
using Simulation.Hardware.Movement.TankTracks;
using Simulation.Hardware.Movement.Rotors;
using Simulation.Hardware.Weapons;
using Svelto.Factories;
using Svelto.IoC;

internal class RemoteMachineSpawner
{
    /// <summary>
    /// Backing fields for the injected properties below; nothing in this class assigns them except
    /// those setters.
    /// </summary>
    private TargetLinkIndex _targetLinkIndex;
    private CounterMap _counterMap;
    private NameRegistry _nameRegistry;
    private ActiveTargetChecker _activeTargetChecker;
    private TargetHandlerRegistry _targetHandlerRegistry;
    private RigidbodyLocator _rigidbodyLocator;
    private TargetHandlerRegistry2 _targetHandlerRegistry2;
    private TargetingService _targetingService;
    private WeaponRaycastRegistry _weaponRaycastRegistry;
    private TargetRegistry _targetRegistry;
    private EffectRegistry _effectRegistry;
    private IMonoBehaviourFactory _monoBehaviourFactory;
    private TargetPool _targetPool;
    private PlayerSpawner _playerSpawner;
    private CommandBuilder _commandBuilder;
    private CubeCountService _cubeCountService;
    private CubePrefabProvider _cubePrefabProvider;
    private TutorialEventHub _tutorialEventHub;
    private Lifecycle _lifecycle;
    private PlayerRosterBuilder _playerRosterBuilder;
    private MachineInputDispatcher _machineInputDispatcher;
    private ITaskRegistry _taskRegistry;
    private MessageBus _messageBus;
    private TeamColorizer _teamColorizer;
    private ITimeSource _timeSource;
    private IEntityFactory _entityFactory;
    private PlayerTeamService _playerTeamService;

    /// <summary>
    /// Each injected property pairs a public setter, which the container fills, with a private or
    /// protected getter, so only this class and its subclasses read the dependency.
    /// </summary>
    [Inject]
    public TargetLinkIndex TargetLinkIndex
    {
        private get { return _targetLinkIndex; }
        set { _targetLinkIndex = value; }
    }

    [Inject]
    public CounterMap CounterMap
    {
        private get { return _counterMap; }
        set { _counterMap = value; }
    }

    [Inject]
    public NameRegistry NameRegistry
    {
        private get { return _nameRegistry; }
        set { _nameRegistry = value; }
    }

    [Inject]
    public ActiveTargetChecker ActiveTargetChecker
    {
        private get { return _activeTargetChecker; }
        set { _activeTargetChecker = value; }
    }

    [Inject]
    public TargetHandlerRegistry TargetHandlerRegistry
    {
        protected get { return _targetHandlerRegistry; }
        set { _targetHandlerRegistry = value; }
    }

    [Inject]
    public RigidbodyLocator RigidbodyLocator
    {
        private get { return _rigidbodyLocator; }
        set { _rigidbodyLocator = value; }
    }

    [Inject]
    public TargetHandlerRegistry2 TargetHandlerRegistry2
    {
        protected get { return _targetHandlerRegistry2; }
        set { _targetHandlerRegistry2 = value; }
    }

    [Inject]
    public TargetingService TargetingService
    {
        private get { return _targetingService; }
        set { _targetingService = value; }
    }

    [Inject]
    public WeaponRaycastRegistry WeaponRaycastRegistry
    {
        private get { return _weaponRaycastRegistry; }
        set { _weaponRaycastRegistry = value; }
    }

    [Inject]
    public TargetRegistry TargetRegistry
    {
        protected get { return _targetRegistry; }
        set { _targetRegistry = value; }
    }

    [Inject]
    public EffectRegistry EffectRegistry
    {
        protected get { return _effectRegistry; }
        set { _effectRegistry = value; }
    }

    [Inject]
    public IMonoBehaviourFactory MonoBehaviourFactory
    {
        protected get { return _monoBehaviourFactory; }
        set { _monoBehaviourFactory = value; }
    }

    [Inject]
    public TargetPool TargetPool
    {
        protected get { return _targetPool; }
        set { _targetPool = value; }
    }

    [Inject]
    public PlayerSpawner PlayerSpawner
    {
        protected get { return _playerSpawner; }
        set { _playerSpawner = value; }
    }

    [Inject]
    public CommandBuilder CommandBuilder
    {
        protected get { return _commandBuilder; }
        set { _commandBuilder = value; }
    }

    [Inject]
    public CubeCountService CubeCountService
    {
        protected get { return _cubeCountService; }
        set { _cubeCountService = value; }
    }

    [Inject]
    public CubePrefabProvider CubePrefabProvider
    {
        protected get { return _cubePrefabProvider; }
        set { _cubePrefabProvider = value; }
    }

    [Inject]
    public TutorialEventHub TutorialEventHub
    {
        protected get { return _tutorialEventHub; }
        set { _tutorialEventHub = value; }
    }

    [Inject]
    public Lifecycle Lifecycle
    {
        private get { return _lifecycle; }
        set { _lifecycle = value; }
    }

    [Inject]
    public PlayerRosterBuilder PlayerRosterBuilder
    {
        private get { return _playerRosterBuilder; }
        set { _playerRosterBuilder = value; }
    }

    [Inject]
    public MachineInputDispatcher MachineInputDispatcher
    {
        private get { return _machineInputDispatcher; }
        set { _machineInputDispatcher = value; }
    }

    [Inject]
    public ITaskRegistry TaskRegistry
    {
        private get { return _taskRegistry; }
        set { _taskRegistry = value; }
    }

    [Inject]
    public MessageBus MessageBus
    {
        get { return _messageBus; }
        set { _messageBus = value; }
    }

    [Inject]
    public TeamColorizer TeamColorizer
    {
        private get { return _teamColorizer; }
        set { _teamColorizer = value; }
    }

    [Inject]
    public ITimeSource TimeSource
    {
        protected get { return _timeSource; }
        set { _timeSource = value; }
    }

    /// <summary>
    /// Unlike the other properties, the getter is public and the setter is private.
    /// </summary>
    [Inject]
    public IEntityFactory EntityFactory
    {
        get
        {
            return _entityFactory;
        }
        private set
        {
            _entityFactory = value;
        }
    }

    [Inject]
    public PlayerTeamService PlayerTeamService
    {
        private get { return _playerTeamService; }
        set { _playerTeamService = value; }
    }

    /// <summary>
    /// Step order matters: InitialiseMachine and ConfigureMachine must run before
    /// ApplyMachinePartsTransforms, because SetupTicker reads machine.LastWeaponIndex, which
    /// RegisterMachineTarget assigns, and uses the RemoteInputs-ready pieces.
    /// </summary>
    protected virtual void SpawnRemoteMachine(
        int instanceId, 
        int playerId, 
        Dictionary<uint, int> activatedPartsStates, 
        Vector3 position, 
        Quaternion rotation, 
        string name, 
        int teamNumber, bool isEarlyRemoteMachine)
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517142747) + instanceId);
        // GetPlayer supplies the main machine; TryGetPlayer may return null, and ConfigureMachine
        // registers a secondary target only when it does not.
        MachineState machine = PlayerRosterBuilder.GetPlayer(name);
        MachineState secondaryMachine = PlayerRosterBuilder.TryGetPlayer(name);

        InitialiseMachine(instanceId, machine, activatedPartsStates);

        ConfigureMachine(instanceId, playerId, machine, secondaryMachine, name, teamNumber);

        // The player id is compared with the id from PlayerTeamService.GetTeamId; the highlight
        // below is applied only when they differ.
        bool isLocalPlayer = playerId == PlayerTeamService.GetTeamId();
        
        machine.Root.SetActive(true);

        // position and rotation are passed by reference and replaced with the grounded pose, which
        // ApplyMachinePartsTransforms then writes to the rigidbody.
        ApplyMachineOrientationAdjustments(machine.Cooldown, machine.Pieces[0].Rigidbody, ref position, ref rotation);

        TeamColorizer.ApplyHighlight(!isLocalPlayer, machine.Root);

        ApplyMachinePartsTransforms(instanceId, machine, position, rotation);

        // SlotData is built only after the machine is registered and placed, so tutorial listeners
        // and the message bus receive a machine that is already set up.
        SlotData slotData = new SlotData(instanceId, name, playerId, isLocalPlayer, machine, isEarlyRemoteMachine);

        TutorialEventHub.RaiseStepStarted(slotData);
        MessageBus.Publish(name, instanceId);

        Utility.Console.Log(ObfuscatedStrings.GetString(1517142714));
    }

    /// <summary>
    /// Computes a pose that rests the machine on the ground below. The centre-of-mass offset keeps
    /// its x and z, but its y becomes bottom minus 0.2 whatever the real height: with bounds centre
    /// y 1 and size y 2, bottom is 0; a centre of mass at y 0.8 gives centeredOffset 0.8, so y
    /// becomes 0.8 − 1.0 = −0.2. On an untilted hit, location becomes the hit point plus 0.2
    /// upward.
    /// </summary>
    private void ApplyMachineOrientationAdjustments(TargetPlacement placement, Rigidbody rigidbody, ref Vector3 location, ref Quaternion rotation)
    {
        const float PIVOT_Y_OFFSET = 0.2f;

        Quaternion orientation = rotation;
        Vector3 position = location;

        // The ray starts one bounds height above the spawn point, so ground slightly above the
        // spawn position is still found.
        Vector3 rayStart = position + Vector3.up * placement.BoundsSize.y;

        var actualCoM = rigidbody.centerOfMass;

        float bottom = placement.BoundsCenter.y - placement.BoundsSize.y * 0.5f;
        float centeredOffset = actualCoM.y - bottom;

        actualCoM.y -= PIVOT_Y_OFFSET + centeredOffset;

        RaycastHit hit;
        // The ray is 16 units long and tests only BlockArmorMask; beyond that range, or on a miss,
        // the caller's rotation and position are kept, though the offset below still applies.
        bool hitGround = Physics.Raycast(rayStart,
                                         Vector3.down,
                                         out hit,
                                         16f,
                                         LayerMasks.BlockArmorMask);
        if (hitGround)
        {
            // The spawn rotation is tilted so that its up direction follows the surface normal at
            // the hit point.
            Quaternion baseRotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
            orientation = baseRotation * orientation;
            position = hit.point;
        }

        // The offset is rotated by the final orientation before it is subtracted, so on a slope it
        // follows the tilt.
        location = position - orientation * actualCoM;
        rotation = orientation;
    }

    /// <summary>
    /// Pieces[0] is treated as the main body: its rigidbody gets the pose, and SetupTicker attaches
    /// the ticker to it.
    /// </summary>
    private void ApplyMachinePartsTransforms(int instanceId, MachineState machine, Vector3 position, Quaternion rotation)
    {
        machine.Pieces[0].Rigidbody.position = position;
        machine.Pieces[0].Rigidbody.rotation = rotation;
        SetupTicker(instanceId, machine);
    }

    /// <summary>
    /// Stores one remote input wrapper per piece in RemoteInputs, then strips the wheels; virtual
    /// so subclasses can change setup.
    /// </summary>
    protected virtual void InitialiseMachine(int instanceId, MachineState machine, Dictionary<uint, int> activatedPartsStates)
    {
        machine.RemoteInputs = BuildInputWrappers(instanceId, machine.Pieces);
        RemoveWheels(instanceId, machine);
    }

    private void RemoveWheels(int instanceId, MachineState machine)
    {
        // Collects every CubeWheel component under the first piece's rigidbody; Object.Destroy
        // removes each component, not its game object, at the end of the frame.
        CubeWheel[] wheels = machine.Pieces[0].Rigidbody.GetComponentsInChildren<CubeWheel>();
        foreach (CubeWheel wheel in wheels)
        {
            Object.Destroy(wheel);
        }
    }

    protected void EnablePhysicsOnAll(List<BotHandle> parts)
    {
        foreach (BotHandle part in parts)
        {
            part.Rigidbody.gameObject.AddComponent<EnablePhysicsOnCollision>();
        }
    }

    /// <summary>
    /// Builds one wrapper for each part, in part order, through MonoBehaviourFactory with a factory
    /// lambda that adds the component to that part's rigidbody object. Each wrapper is registered
    /// with the dispatcher under the same instanceId, so one machine maps to as many clients as it
    /// has parts.
    /// </summary>
    protected List<MachineInputWrapperRemoteClient> BuildInputWrappers(int instanceId, List<BotHandle> parts)
    {
        List<MachineInputWrapperRemoteClient> masterRemoteClients = new List<MachineInputWrapperRemoteClient>();
        foreach (BotHandle part in parts)
        {
            var masterRemoteClient = MonoBehaviourFactory.Build<MachineInputWrapperRemoteClient>(() => part.Rigidbody.gameObject.AddComponent<MachineInputWrapperRemoteClient>());
            masterRemoteClients.Add(masterRemoteClient);

            MachineInputDispatcher.RegisterClient(instanceId, masterRemoteClient);
        }
        return masterRemoteClients;
    }

    protected void SetupTicker(int instanceId, MachineState machine)
    {
        // LastWeaponIndex holds the even target key set during ConfigureMachine; the secondary
        // registration writes to the secondary machine, not this one.
        TargetPool.Register(instanceId, machine.LastWeaponIndex, machine.Pieces);
        RemoteMachineTicker ticker = machine.Pieces[0].Rigidbody.gameObject.AddComponent<RemoteMachineTicker>();
        // The predictor is given the pool buffer for that key, the pieces, raycast, time source
        // and command builder. It becomes the ticker's updater and is also registered with
        // EffectRegistry under instanceId.
        TimedEffect tickableComponent = new RemoteMotionPredictor(instanceId, TargetPool.GetBuffer(machine.LastWeaponIndex), machine.Pieces, machine.Raycast, TimeSource, CommandBuilder, machine.Parts);
        ticker.updater = tickableComponent;
        EffectRegistry.RegisterTickable(instanceId, tickableComponent);
    }

    /// <summary>
    /// Registers the machine under two kinds of keys: per-target registries use the even key from
    /// TargetLinkIndex, or the odd key for a secondary machine, while the name, task, counter and
    /// targeting registries use instanceId. The root name gets a fixed suffix plus the instance id,
    /// which keeps roots of different instances apart.
    /// </summary>
    protected void ConfigureMachine(int instanceId, int playerId, MachineState machine, MachineState secondaryMachine, string name, int teamNumber)
    {
        machine.Root.name = machine.Root.name + ObfuscatedStrings.GetString(1517064039) + instanceId.ToString();

        int targetId = TargetLinkIndex.ToEvenKey(instanceId);
        RegisterMachineTarget(instanceId, targetId, machine, playerId);
        // Records the even key as the Player instance's secondary value, so the main machine's key
        // is kept even when a secondary odd key is also linked.
        TargetLinkIndex.SetSecondaryValue(TargetType.Player, instanceId, targetId);

        if (secondaryMachine != null)
        {
            targetId = TargetLinkIndex.ToOddKey(instanceId);
            RegisterMachineTarget(instanceId, targetId, secondaryMachine, playerId);
        }

        TaskRegistry.Register(instanceId, name);
        NameRegistry.Register(instanceId, name);
        CounterMap.Add(instanceId, teamNumber);
        TargetingService.RegisterTarget(TargetType.Player, instanceId, playerId);
        ActiveTargetChecker.Add(TargetType.Player, instanceId);

        // This loop runs after TargetingService.RegisterTarget, so IsAlly queries a target that is
        // already registered. Every part becomes an entity, but only parts with a
        // BaseModuleMonoBehaviour get an owner, with the even key and an enemy flag that is the
        // negation of IsAlly.
        for (int i = 0; i < machine.Transforms.Count; i++)
        {
            GameObject part = machine.Transforms[i].gameObject;
            BaseModuleMonoBehaviour module = part.GetComponent<BaseModuleMonoBehaviour>();
            if (module != null)
                module.SetOwner(instanceId, teamNumber, TargetLinkIndex.ToEvenKey(instanceId), false, !TargetingService.IsAlly(TargetType.Player, instanceId), false);

            EntityFactory.BuildEntity(part);
        }
    }

    /// <summary>
    /// Registers one target id with each handler and locator registry, then adds the MonoBehaviours
    /// that make up the machine entity to the root. The final BuildEntity collects every
    /// MonoBehaviour on the root, so any component added after that call is missing from the
    /// descriptor.
    /// </summary>
    private void RegisterMachineTarget(int instanceId, int targetId, MachineState machine, int playerId)
    {
        GameObject root = machine.Root;
        Rigidbody machineRigidbody = machine.Pieces[0].Rigidbody;

        // Saves the target id on this machine state; SetupTicker later reads it for the pool
        // registration and the buffer lookup.
        machine.LastWeaponIndex = targetId;

        TargetLinkIndex.AddLink(TargetType.Player, instanceId, targetId);
        TargetHandlerRegistry2.RegisterShotHandler(TargetType.Player, targetId, machine.HealthState);
        TargetHandlerRegistry2.RegisterHitHandler(TargetType.Player, targetId, machine.MovementState);
        TargetRegistry.Register(TargetType.Player, targetId, root);
        RigidbodyLocator.Register(TargetType.Player, targetId, machineRigidbody);
        TargetHandlerRegistry.Register(TargetType.Player, targetId, machine.AimState);
        WeaponRaycastRegistry.Register(targetId, machine.Raycast);

        // Marks the machine as owned by neither the local player nor AI, and links the owner to
        // both the instance and the target id.
        MachineOwnerMonoBehaviour machineOwnerMonoBehaviour = root.AddComponent<MachineOwnerMonoBehaviour>();
        machineOwnerMonoBehaviour.SetOwnedByMe(false);
        machineOwnerMonoBehaviour.SetOwnedByAi(false);
        machineOwnerMonoBehaviour.SetOwner(instanceId, targetId, false);

        root.AddComponent<MachineInvisibilityMonoBehaviour>();

        var audioGameObjectComponentImplementor = root.AddComponent<AudioGameObjectComponentImplementor>();
        audioGameObjectComponentImplementor.Initialise(root);

        root.AddComponent<RemoveEntityImplementor>();

        var rotorComponents = root.AddComponent<MachineRotorComponentImplementor>();
        // The rotor component gets the main rigidbody and the CubeVisual on that rigidbody's own
        // transform, not on the root.
        rotorComponents.Initialise(machineRigidbody, 
            machineRigidbody.transform.GetComponent<CubeVisual>());

        root.AddComponent<TankTrackAudioManagerComponentImplementor>();

        root.AddComponent<RemoteMachineEntityDescriptorHolder>();

        var rigidbodyMonobehaviour = root.AddComponent<MachineRigidbodyMonoBehaviour>();
        rigidbodyMonobehaviour.SetRigidbody(machineRigidbody);

        root.AddComponent<MachineStunMonoBehaviour>();

        EntityFactory.BuildEntity(targetId, new RemoteMachineEntityDescriptor(root.GetComponents<MonoBehaviour>()));
    }
}
