/// <summary>
/// Spawns an AI-controlled machine. Setup stores the player, team, name, machine and spawn point.
/// Execute registers the machine and its player with each injected registry, builds an ECS entity
/// from components added to the machine's root, places the first piece's rigidbody on the ground
/// below the spawn point, and raises a step-started event with a slot describing the machine. Setup
/// must run before Execute. Every injected registry except EntityFactory has a private getter, so
/// only this command reads it.
/// </summary>
internal sealed class SpawnAiMachineCommand : Svelto.Command.ICommand {
    private string _playerName;

    private int _playerId;

    private MachineState _machine;

    private int _team;

    private bool _isMe;

    private SpawningPoint _spawnPoint;

    private TargetLinkIndex _targeting;

    private CounterMap _aiming;

    private NameRegistry _ammo;

    private ActiveTargetChecker _heat;

    private TargetHandlerRegistry2 _stats;

    private RigidbodyLocator _weaponLinks;

    private WeaponRaycastRegistry _weapons;

    private TargetRegistry _renderers;

    private TargetingService _collisions;

    private TargetHandlerRegistry _tuning;

    private TutorialEventHub _spawner;

    private ITaskRegistry _labels;

    private TeamColorizer _visibility;

    private Svelto.ECS.IEntityFactory _entityFactory;
    [Svelto.IoC.Inject]
    public TargetLinkIndex Targeting {
        private get {
            return _targeting;
        }
        set {
            _targeting = value;
        }
    }
    [Svelto.IoC.Inject]
    public CounterMap Aiming {
        private get {
            return _aiming;
        }
        set {
            _aiming = value;
        }
    }
    [Svelto.IoC.Inject]
    public NameRegistry Ammo {
        private get {
            return _ammo;
        }
        set {
            _ammo = value;
        }
    }
    [Svelto.IoC.Inject]
    public ActiveTargetChecker Heat {
        private get {
            return _heat;
        }
        set {
            _heat = value;
        }
    }
    [Svelto.IoC.Inject]
    public TargetHandlerRegistry2 Stats {
        private get {
            return _stats;
        }
        set {
            _stats = value;
        }
    }
    [Svelto.IoC.Inject]
    public RigidbodyLocator WeaponLinks {
        private get {
            return _weaponLinks;
        }
        set {
            _weaponLinks = value;
        }
    }
    [Svelto.IoC.Inject]
    public WeaponRaycastRegistry Weapons {
        private get {
            return _weapons;
        }
        set {
            _weapons = value;
        }
    }
    [Svelto.IoC.Inject]
    public TargetRegistry Renderers {
        private get {
            return _renderers;
        }
        set {
            _renderers = value;
        }
    }
    [Svelto.IoC.Inject]
    public TargetingService Collisions {
        private get {
            return _collisions;
        }
        set {
            _collisions = value;
        }
    }
    [Svelto.IoC.Inject]
    public TargetHandlerRegistry Tuning {
        private get {
            return _tuning;
        }
        set {
            _tuning = value;
        }
    }
    [Svelto.IoC.Inject]
    public TutorialEventHub Spawner {
        private get {
            return _spawner;
        }
        set {
            _spawner = value;
        }
    }
    [Svelto.IoC.Inject]
    public ITaskRegistry Labels {
        private get {
            return _labels;
        }
        set {
            _labels = value;
        }
    }
    [Svelto.IoC.Inject]
    public TeamColorizer Visibility {
        private get {
            return _visibility;
        }
        set {
            _visibility = value;
        }
    }
    [Svelto.IoC.Inject]
    public Svelto.ECS.IEntityFactory EntityFactory {
        get {
            return _entityFactory;
        }
        private set {
            _entityFactory = value;
        }
    }
    public void Execute() {
        Spawn();
    }
    /// <summary>
    /// Returns this so it can be chained before execution. _isMe is always set to false here, and
    /// that value goes into the slot built at spawn time.
    /// </summary>
    public SpawnAiMachineCommand Setup(int playerId, int team, string playerName, MachineState machine, SpawningPoint spawnPoint) {
        _playerId = playerId;
        _team = team;
        _playerName = playerName;
        _machine = machine;
        _isMe = false;
        _spawnPoint = spawnPoint;
        return this;
    }
    private void Spawn() {
        // The machine id is twice the player id, so player 3 gets machine 6 and two different
        // players never share a machine id. The id is also stored as the machine's
        // LastWeaponIndex.
        int machineId = _playerId * 2;
        _machine.LastWeaponIndex = machineId;
        RegisterMachine(machineId);
        // Links the player id to the machine id under the Player target type, alongside the
        // AddLink that RegisterMachine already made for the same pair.
        Targeting.SetSecondaryValue(Simulation.Hardware.Weapons.TargetType.Player, _playerId, machineId);
        Labels.Register(_playerId, _playerName);
        Ammo.Register(_playerId, _playerName);
        Aiming.Add(_playerId, 0);
        Collisions.RegisterTeam(Simulation.Hardware.Weapons.TargetType.Player, _playerId, _team);
        Heat.Add(Simulation.Hardware.Weapons.TargetType.Player, _playerId);
        // The root is activated before it is positioned. Position and rotation are then written to
        // the first piece's rigidbody, not to the root transform.
        _machine.Root.SetActive(true);
        Visibility.ApplyHighlight(true, _machine.Root);
        UnityEngine.Quaternion rotation = _spawnPoint.transform.rotation;
        UnityEngine.Vector3 position = _spawnPoint.transform.position;
        PlaceOnGround(_machine.Cooldown, _machine.Pieces[0].Rigidbody, ref position, ref rotation);
        _machine.Pieces[0].Rigidbody.position = position;
        _machine.Pieces[0].Rigidbody.rotation = rotation;
        SlotData slot = new SlotData(_playerId, _playerName, _team, _isMe, _machine, true);
        Spawner.RaiseStepStarted(slot);
    }
    /// <summary>
    /// Casts a ray straight down from one bounds-height above the spawn point, up to 16 units,
    /// against LayerMasks.BlockArmorMask. On a hit, the rotation is tilted to match the surface
    /// normal and the hit point becomes the ground point. Without a hit, the spawn pose is kept.
    /// The body is then offset so that its lowered centre of mass sits on that point in the rotated
    /// frame.
    /// </summary>
    private void PlaceOnGround(TargetPlacement placement, UnityEngine.Rigidbody body, ref UnityEngine.Vector3 position, ref UnityEngine.Quaternion rotation) {
        UnityEngine.Quaternion groundRotation = rotation;
        UnityEngine.Vector3 groundPoint = position;
        UnityEngine.Vector3 rayStart = groundPoint + UnityEngine.Vector3.up * placement.BoundsSize.y;
        UnityEngine.Vector3 centerOfMass = body.centerOfMass;
        // This always leaves the centre of mass 0.2 below the bounds' bottom. For example, bounds
        // centre y 1 and size y 2 give a bottom of 0. A centre of mass at y 0.7 then gives a
        // height of 0.7, and y becomes 0.7 - 0.9 = -0.2.
        float bottom = placement.BoundsCenter.y - placement.BoundsSize.y * 0.5f;
        float heightAboveBottom = centerOfMass.y - bottom;
        centerOfMass.y -= 0.2f + heightAboveBottom;
        UnityEngine.RaycastHit hit;
        bool hitGround = UnityEngine.Physics.Raycast(rayStart, UnityEngine.Vector3.down, out hit, 16f, LayerMasks.BlockArmorMask);
        if (hitGround) {
            UnityEngine.Quaternion alignment = UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.up, hit.normal);
            groundRotation = alignment * groundRotation;
            groundPoint = hit.point;
        }
        // Subtracting the rotated offset puts the lowered centre-of-mass point on the ground
        // point. With no rotation, the example above leaves the body origin 0.2 above the ground.
        position = groundPoint - groundRotation * centerOfMass;
        rotation = groundRotation;
    }
    /// <summary>
    /// Registers the machine id with the weapon, renderer, rigidbody, shot, hit and tuning
    /// registries. It then adds owner, input, stun, rigidbody and remove-entity components to the
    /// root and builds an entity from them. The first piece's rigidbody is expected to carry
    /// AIWeaponRaycast and AIInputWrapper, and whatever GetComponent returns is passed on as is.
    /// </summary>
    private void RegisterMachine(int machineId) {
        UnityEngine.GameObject root = _machine.Root;
        Targeting.AddLink(Simulation.Hardware.Weapons.TargetType.Player, _playerId, machineId);
        Simulation.Hardware.MachineOwnerMonoBehaviour owner;
        Simulation.MachineRigidbodyMonoBehaviour rigidbodyBehaviour;
        AIWeaponRaycast weaponRaycast = _machine.Pieces[0].Rigidbody.GetComponent<AIWeaponRaycast>();
        Weapons.Register(machineId, weaponRaycast);
        Renderers.Register(Simulation.Hardware.Weapons.TargetType.Player, machineId, root);
        WeaponLinks.Register(Simulation.Hardware.Weapons.TargetType.Player, machineId, _machine.Pieces[0].Rigidbody);
        Stats.RegisterShotHandler(Simulation.Hardware.Weapons.TargetType.Player, machineId, _machine.HealthState);
        Stats.RegisterHitHandler(Simulation.Hardware.Weapons.TargetType.Player, machineId, _machine.MovementState);
        Tuning.Register(Simulation.Hardware.Weapons.TargetType.Player, machineId, _machine.AimState);
        AIInputWrapper inputWrapper = _machine.Pieces[0].Rigidbody.GetComponent<AIInputWrapper>();
        Simulation.MachineInputMonoBehaviour input;
        Simulation.MachineStunMonoBehaviour stun;
        Simulation.Hardware.RemoveEntityImplementor removeEntity;
        AutoRegenHealData regenData;
        Simulation.SinglePlayer.TutorialDummyMachineEntityDescriptor descriptor;
        owner = root.AddComponent<Simulation.Hardware.MachineOwnerMonoBehaviour>();
        owner.SetOwnedByMe(false);
        owner.SetOwnedByAi(true);
        owner.SetOwner(_playerId, machineId, false);
        input = root.AddComponent<Simulation.MachineInputMonoBehaviour>();
        stun = root.AddComponent<Simulation.MachineStunMonoBehaviour>();
        rigidbodyBehaviour = root.AddComponent<Simulation.MachineRigidbodyMonoBehaviour>();
        rigidbodyBehaviour.SetRigidbody(_machine.Pieces[0].Rigidbody);
        removeEntity = root.AddComponent<Simulation.Hardware.RemoveEntityImplementor>();
        regenData = new AutoRegenHealData();
        // The descriptor receives these implementors, including the input wrapper read earlier and
        // a new AutoRegenHealData. BuildEntity keys the entity by the machine id.
        descriptor = new Simulation.SinglePlayer.TutorialDummyMachineEntityDescriptor(new object[]{stun, rigidbodyBehaviour, owner, input, removeEntity, regenData, inputWrapper});
        EntityFactory.BuildEntity(machineId, descriptor);
    }
}
