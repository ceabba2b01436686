/*
 * Sets up the local player's machine at spawn. SpawnLocalPlayer adds local-only components and
 * movement controllers to the rigidbody's game object, renames and retags it, equips its weapon,
 * and only then raises its spawn events. Listeners register through synchronized Add/Remove pairs,
 * and every event starts with an empty handler so raising it needs no null check. SpawnData is a
 * plain holder filled in one Initialize call, and PlayerEntityNode2 bundles a player's components
 * under one entity id.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using Svelto.IoC;

/// <summary>
/// Every field is public and Initialize overwrites all of them, so an instance can be refilled for
/// another spawn.
/// </summary>
internal sealed class SpawnData
{
    public Vector3 position;
    public Rigidbody rigidbody;
    public Vector3 velocity;
    public Vector3 direction;
    public Quaternion rotation;
    public int playerId;
    public bool isActive;
    public bool isLocal;

    public void Initialize(Vector3 position, Vector3 velocity, Rigidbody rigidbody, Vector3 direction, Quaternion rotation, int playerId, bool isActive, bool isLocal)
    {
        this.position = position;
        this.rigidbody = rigidbody;
        this.velocity = velocity;
        this.direction = direction;
        this.rotation = rotation;
        this.playerId = playerId;
        this.isActive = isActive;
        this.isLocal = isLocal;
    }
}

/// <summary>
/// Svelto.ECS node with an id; each public field holds one of the player's components.
/// </summary>
internal sealed class PlayerEntityNode2 : Svelto.ECS.NodeWithID
{
    public ChunkState playerData;
    public Crew crewData;
    public ActorInput inputData;
    public AnimationComponent2 animationComponent;
    public AudioComponent2 movementData;
    public InventoryComponent2 cameraData;
    public gf extraComponent;
    public StatsComponent2 animationData;
    public InputComponent2 audioData;
}

internal sealed class PlayerSpawner2
{
    /// <summary>
    /// Synchronized locks on the instance, so concurrent add and remove calls don't lose handlers;
    /// raising the events takes no lock.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddOnPlayerSpawned(System.Action<BotHandle> handler)
    {
        onPlayerSpawned += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveOnPlayerSpawned(System.Action<BotHandle> handler)
    {
        onPlayerSpawned -= handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddOnWeaponRaycast(System.Action<WeaponRaycast> handler)
    {
        onWeaponRaycast += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveOnWeaponRaycast(System.Action<WeaponRaycast> handler)
    {
        onWeaponRaycast -= handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddOnSpawnedWithRigidbody(System.Action<GameObject, TargetPlacement, bool> handler)
    {
        onSpawnedWithRigidbody += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveOnSpawnedWithRigidbody(System.Action<GameObject, TargetPlacement, bool> handler)
    {
        onSpawnedWithRigidbody -= handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddOnScoreChanged(System.Action<int> handler)
    {
        onScoreChanged += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveOnScoreChanged(System.Action<int> handler)
    {
        onScoreChanged -= handler;
    }

    /// <summary>
    /// All injected properties below must be set before SpawnLocalPlayer, which reads them without
    /// checks.
    /// </summary>
    [Inject]
    public MachineFireController PlayerConfig
    {
        private get
        {
            return playerConfig;
        }

        set
        {
            playerConfig = value;
        }
    }

    [Inject]
    public Svelto.Factories.IMonoBehaviourFactory MonoBehaviourFactory
    {
        private get
        {
            return monoBehaviourFactory;
        }

        set
        {
            monoBehaviourFactory = value;
        }
    }

    [Inject]
    public Svelto.Ticker.ITicker Ticker
    {
        private get
        {
            return ticker;
        }

        set
        {
            ticker = value;
        }
    }

    [Inject]
    public GroundHeightTracker EntityFactory
    {
        private get
        {
            return entityFactory;
        }

        set
        {
            entityFactory = value;
        }
    }

    [Inject]
    public Svelto.Factories.IGameObjectFactory GameObjectFactory
    {
        private get
        {
            return gameObjectFactory;
        }

        set
        {
            gameObjectFactory = value;
        }
    }

    [Inject]
    public ReadyGate InputSource
    {
        private get
        {
            return inputSource;
        }

        set
        {
            inputSource = value;
        }
    }

    [Inject]
    public ComponentFactory EntityFunctions
    {
        private get
        {
            return entityFunctions;
        }

        set
        {
            entityFunctions = value;
        }
    }

    [Inject]
    public WeaponStateController LocalControls
    {
        get
        {
            return localControls;
        }

        private set
        {
            localControls = value;
        }
    }

    [Inject]
    public CubeDataProvider LocalTeleport
    {
        get
        {
            return localTeleport;
        }

        private set
        {
            localTeleport = value;
        }
    }

    [Inject]
    public ActionRegistry PlayerRaycastSource
    {
        private get
        {
            return playerRaycastSource;
        }

        set
        {
            playerRaycastSource = value;
        }
    }

    /// <summary>
    /// Never null: the constructor seeds each with an empty handler, and Remove cannot take that
    /// one out because no caller holds it.
    /// </summary>
    private System.Action<BotHandle> onPlayerSpawned;
    private System.Action<WeaponRaycast> onWeaponRaycast;
    private System.Action<GameObject, TargetPlacement, bool> onSpawnedWithRigidbody;
    private System.Action<int> onScoreChanged;
    private MachineFireController playerConfig;
    private Svelto.Factories.IMonoBehaviourFactory monoBehaviourFactory;
    private Svelto.Ticker.ITicker ticker;
    private GroundHeightTracker entityFactory;
    private Svelto.Factories.IGameObjectFactory gameObjectFactory;
    private ReadyGate inputSource;
    private ComponentFactory entityFunctions;
    private WeaponStateController localControls;
    private CubeDataProvider localTeleport;
    private ActionRegistry playerRaycastSource;

    public PlayerSpawner2()
    {
        onPlayerSpawned = new System.Action<BotHandle>((BotHandle bot) => {
        });

        onWeaponRaycast = new System.Action<WeaponRaycast>((WeaponRaycast raycast) => {
        });

        onSpawnedWithRigidbody = new System.Action<GameObject, TargetPlacement, bool>((GameObject root, TargetPlacement placement, bool spawnFlag) => {
        });

        onScoreChanged = new System.Action<int>((int score) => {
        });
    }

    /// <summary>
    /// Needs the bot's rigidbody attached to a game object; everything is added to that object,
    /// while the hierarchy root is passed only to onSpawnedWithRigidbody listeners.
    /// </summary>
    public void SpawnLocalPlayer(BotHandle bot, TargetPlacement placement, bool spawnFlag)
    {
        Rigidbody rigidbody = bot.Rigidbody;

        GameObject playerObject = rigidbody.gameObject;

        MachineInputWrapper inputWrapper;
        GameObject root = ObjectUtilities.GetRootObject(playerObject.transform);

        // rb is assigned inside the lambda, before the factory returns the component.
        MonoBehaviourFactory.Build<Simulation.LocalPlayerRigidbody>(() => {
            Simulation.LocalPlayerRigidbody localRigidbody = playerObject.AddComponent<Simulation.LocalPlayerRigidbody>();
            localRigidbody.rb = rigidbody;
            return localRigidbody;
        });

        // Added directly, not through MonoBehaviourFactory like its neighbours.
        playerObject.AddComponent<CollisionAudio>();

        // One input wrapper is shared by the hover and ski controllers below.
        inputWrapper = MonoBehaviourFactory.Build<MachineInputWrapper>(() => playerObject.AddComponent<MachineInputWrapper>());

        // Kept so it can be handed to onWeaponRaycast listeners at the end.
        Simulation.Hardware.Weapons.PlayerWeaponRaycast weaponRaycast = MonoBehaviourFactory.Build<Simulation.Hardware.Weapons.PlayerWeaponRaycast>(() => playerObject.AddComponent<Simulation.Hardware.Weapons.PlayerWeaponRaycast>());

        // Each controller comes from EntityFunctions by type and is given the same Ticker and
        // PlayerRaycastSource.
        HoverVehicleController hover = EntityFunctions.CreateComponent(typeof(HoverVehicleController)) as HoverVehicleController;
        hover.Setup(rigidbody, inputWrapper, Ticker, PlayerRaycastSource);
        BotTeleportAway teleportAway = EntityFunctions.CreateComponent(typeof(BotTeleportAway)) as BotTeleportAway;
        teleportAway.pwg(playerObject, Ticker, LocalTeleport, PlayerRaycastSource);
        AntiGravityController antiGravity = EntityFunctions.CreateComponent(typeof(AntiGravityController)) as AntiGravityController;
        antiGravity.Initialize(playerObject, Ticker, PlayerRaycastSource);
        SkiController ski = EntityFunctions.CreateComponent(typeof(SkiController)) as SkiController;
        ski.Initialize(rigidbody, inputWrapper, Ticker, PlayerRaycastSource);
        // Created directly rather than through EntityFunctions, and given the game object factory
        // and InputSource instead of the raycast source.
        bkr heightComponent = new bkr();
        // vzk is passed the same rigidbody, Ticker, GameObjectFactory and InputSource that the
        // altimeter also gets.
        heightComponent.vzk(rigidbody, Ticker, GameObjectFactory, InputSource);
        AltimeterManager altimeter = new AltimeterManager();
        // EntityFactory.GetHeight() is called once, at spawn.
        altimeter.Initialize(rigidbody, Ticker, EntityFactory.GetHeight(), GameObjectFactory, InputSource);

        // Name and tag are set before the weapon is equipped and before any event fires, so
        // handlers see the renamed, retagged object.
        playerObject.name = ObfuscatedStrings.GetString(1517053294);

        playerObject.tag = ObfuscatedStrings.GetString(1517078638);

        AttachLocalControls(playerObject);

        MonoBehaviourFactory.Build<CurableLocalPlayer>(() => playerObject.AddComponent<CurableLocalPlayer>());

        // Telemetry is logged after all components are attached and before any event is raised.
        Telemetry.LogSecondaryPulse();

        // Events fire last, in this order, so every handler runs after all components and
        // controllers are in place.
        onPlayerSpawned(bot);

        onWeaponRaycast(weaponRaycast);

        onSpawnedWithRigidbody(root, placement, spawnFlag);
    }

    /// <summary>
    /// Works with no subscribers thanks to the seeded empty handler.
    /// </summary>
    public void RaiseScoreChanged(int score)
    {
        onScoreChanged(score);
    }

    /// <summary>
    /// Equips the weapon through LocalControls, then adds LocallyControlTeleportAway to the same
    /// object.
    /// </summary>
    private void AttachLocalControls(GameObject playerObject)
    {
        LocalControls.EquipWeapon(playerObject);
        // Added directly onto the object, not through the MonoBehaviourFactory.
        playerObject.AddComponent<LocallyControlTeleportAway>();
    }
}
