/*
 * Spawns the local player's machine, and a mirrored copy when one exists, from a
 * TransformSnapshot2 handed in through Inject. Execute first registers the player under the
 * vehicle id with the injected registries. Then, for each machine, it builds part entities and a
 * machine entity keyed by a target id derived from that vehicle id: the even key for the main
 * machine and the odd key for the mirror. Each machine is then placed on the ground at the
 * snapshot's position. Inject must run first, because Execute reads startArgs without a null
 * check.
 */
using System;
using Authentication;
using Simulation;
using Simulation.Hardware;
using Simulation.Hardware.Movement;
using Simulation.Hardware.Movement.Rotors;
using Simulation.Hardware.Movement.TankTracks;
using Simulation.Hardware.Movement.Thruster;
using Simulation.Hardware.Weapons;
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.ECS;
using Svelto.IoC;
using UnityEngine;

internal sealed class MachineSpawnCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	/// <summary>
	/// Set by Inject; null when the argument is not a TransformSnapshot2.
	/// </summary>
	private TransformSnapshot2 startArgs;

	private CounterMap machineRegistry;

	private NameRegistry teamAssigner;

	private TargetLinkIndex energyController;

	private ActiveTargetChecker healthSystem;

	private TargetHandlerRegistry armourSystem;

	private TargetingService spawnTracker;

	private TargetHandlerRegistry2 physicsSync;

	private RigidbodyLocator positionSync;

	private TargetRegistry visualsSync;

	private WeaponRaycastRegistry weaponSystem;

	private TutorialEventHub machineEvents;

	private PlayerRosterBuilder machineLookup;

	private PlayerSpawner2 actionQueue;

	private ITaskRegistry accountSync;

	private MessageBus inventory;

	private TeamColorizer visibility;

	private IEntityFactory entityFactory;

	private PlayerTeamService clock;

	[Inject]
	public CounterMap MachineRegistry
	{
		private get
		{
			return this.machineRegistry;
		}
		set
		{
			this.machineRegistry = value;
		}
	}

	[Inject]
	public NameRegistry TeamAssigner
	{
		private get
		{
			return this.teamAssigner;
		}
		set
		{
			this.teamAssigner = value;
		}
	}

	[Inject]
	public TargetLinkIndex EnergyController
	{
		private get
		{
			return this.energyController;
		}
		set
		{
			this.energyController = value;
		}
	}

	[Inject]
	public ActiveTargetChecker HealthSystem
	{
		private get
		{
			return this.healthSystem;
		}
		set
		{
			this.healthSystem = value;
		}
	}

	[Inject]
	public TargetHandlerRegistry ArmourSystem
	{
		private get
		{
			return this.armourSystem;
		}
		set
		{
			this.armourSystem = value;
		}
	}

	[Inject]
	public TargetingService SpawnTracker
	{
		private get
		{
			return this.spawnTracker;
		}
		set
		{
			this.spawnTracker = value;
		}
	}

	[Inject]
	public TargetHandlerRegistry2 PhysicsSync
	{
		private get
		{
			return this.physicsSync;
		}
		set
		{
			this.physicsSync = value;
		}
	}

	[Inject]
	public RigidbodyLocator PositionSync
	{
		private get
		{
			return this.positionSync;
		}
		set
		{
			this.positionSync = value;
		}
	}

	[Inject]
	public TargetRegistry VisualsSync
	{
		private get
		{
			return this.visualsSync;
		}
		set
		{
			this.visualsSync = value;
		}
	}

	[Inject]
	public WeaponRaycastRegistry WeaponSystem
	{
		private get
		{
			return this.weaponSystem;
		}
		set
		{
			this.weaponSystem = value;
		}
	}

	[Inject]
	public TutorialEventHub MachineEvents
	{
		private get
		{
			return this.machineEvents;
		}
		set
		{
			this.machineEvents = value;
		}
	}

	[Inject]
	public PlayerRosterBuilder MachineLookup
	{
		private get
		{
			return this.machineLookup;
		}
		set
		{
			this.machineLookup = value;
		}
	}

	[Inject]
	public PlayerSpawner2 ActionQueue
	{
		private get
		{
			return this.actionQueue;
		}
		set
		{
			this.actionQueue = value;
		}
	}

	[Inject]
	public ITaskRegistry AccountSync
	{
		private get
		{
			return this.accountSync;
		}
		set
		{
			this.accountSync = value;
		}
	}

	[Inject]
	public MessageBus Inventory
	{
		private get
		{
			return this.inventory;
		}
		set
		{
			this.inventory = value;
		}
	}

	[Inject]
	public TeamColorizer Visibility
	{
		private get
		{
			return this.visibility;
		}
		set
		{
			this.visibility = value;
		}
	}

	[Inject]
	public IEntityFactory EntityFactory
	{
		get
		{
			return this.entityFactory;
		}
		private set
		{
			this.entityFactory = value;
		}
	}

	[Inject]
	public PlayerTeamService Clock
	{
		private get
		{
			return this.clock;
		}
		set
		{
			this.clock = value;
		}
	}

	public ICommand Inject(object args)
	{
		// The as-cast turns a wrong argument type into null rather than throwing here; the failure
		// surfaces later in Execute.
		this.startArgs = (args as TransformSnapshot2);
		return this;
	}

	public void Execute()
	{
		Utility.Console.Log(ObfuscatedStrings.GetString(1517054788));
		// The vehicle id is used as the game id for every registry call that follows.
		int gameId = this.startArgs.vehicleId;
		this.SpawnTracker.aanh(gameId);
		string username = User.Instance().Username;
		MachineState playerMachine = this.MachineLookup.GetPlayer(username);
		MachineState mirroredMachine = this.MachineLookup.TryGetPlayer(username);
		// The team id from Clock is carried as an int and is handed on under the parameter name
		// playerId.
		int num = (int)this.Clock.GetTeamId();
		this.RegisterPlayer(gameId, num, username);
		// The main machine's parts are built before its machine entity and before its root is
		// activated.
		this.BuildParts(gameId, TargetLinkIndex.ToEvenKey(gameId), playerMachine, num);
		playerMachine.Root.SetActive(true);
		int num2 = TargetLinkIndex.ToEvenKey(gameId);
		GameObject gameObject = playerMachine.Pieces[0].Rigidbody.gameObject;
		this.BuildMachine(gameId, num2, playerMachine, gameObject, num);
		// Records the main machine's even key against the game id as a secondary value; the
		// mirrored machine's odd key is not recorded here.
		this.EnergyController.SetSecondaryValue(TargetType.Player, gameId, num2);
		int machineValue = playerMachine.Machine.GetCurrentMachineData().GetCount();
		// Telemetry logs the part count of the current machine data, tagged by whether the game is
		// multiplayer.
		Telemetry.LogIntFlag(machineValue, PlatformInfo.IsMultiplayer());
		Telemetry.LogBoolPing(PlatformInfo.IsMultiplayer());
		this.PlaceMachine(gameId, num, playerMachine);
		// The mirror gets the odd key and is built machine-first, then parts. It is placed while
		// active and then deactivated, so it starts hidden but already positioned.
		if (mirroredMachine != null)
		{
			num2 = TargetLinkIndex.ToOddKey(gameId);
			GameObject gameObject2 = mirroredMachine.Pieces[0].Rigidbody.gameObject;
			this.BuildMachine(gameId, num2, mirroredMachine, gameObject2, num);
			this.BuildParts(gameId, num2, mirroredMachine, num);
			mirroredMachine.Root.SetActive(true);
			this.PlaceMachine(gameId, num, mirroredMachine);
			mirroredMachine.Root.SetActive(false);
		}
		// Publishing and the score change happen once, after both machines are set up.
		this.Inventory.Publish(username, gameId);
		this.OnMachineReady(gameId, playerMachine);
		this.ActionQueue.RaiseScoreChanged(gameId);
	}

	/// <summary>
	/// Registers the game id with each player-level registry. The username links the id to the
	/// account in TeamAssigner and AccountSync, and the bolt count from the snapshot seeds
	/// MachineRegistry.
	/// </summary>
	private void RegisterPlayer(int gameId, int playerId, string username)
	{
		this.TeamAssigner.Register(gameId, username);
		this.MachineRegistry.Add(gameId, this.startArgs.boltCount);
		this.SpawnTracker.RegisterTeam(TargetType.Player, gameId, playerId);
		// The game id is also registered as its own target id.
		this.SpawnTracker.RegisterTarget(TargetType.Player, gameId, gameId);
		this.HealthSystem.Add(TargetType.Player, gameId);
		this.AccountSync.Register(gameId, username);
	}

	private void OnMachineReady(int gameId, MachineState machine)
	{
	}

	/// <summary>
	/// Wires one machine under targetId. It links the machine to the game id and registers its
	/// health, movement, aim, root object and rigidbody with the target registries. It then adds
	/// the entity components to the root and builds one entity from them. It is called once per
	/// machine, with a different key for the main machine and the mirror.
	/// </summary>
	private void BuildMachine(int gameId, int targetId, MachineState machine, GameObject machineObject, int playerId)
	{
		GameObject playgroundGameObject = machine.Root;
		machine.LastWeaponIndex = targetId;
		Rigidbody machineRigidbody = machine.Pieces[0].Rigidbody;
		this.EnergyController.AddLink(TargetType.Player, gameId, targetId);
		this.PhysicsSync.RegisterShotHandler(TargetType.Player, targetId, machine.HealthState);
		this.PhysicsSync.RegisterHitHandler(TargetType.Player, targetId, machine.MovementState);
		this.VisualsSync.Register(TargetType.Player, targetId, playgroundGameObject);
		this.ArmourSystem.Register(TargetType.Player, targetId, machine.AimState);
		this.PositionSync.Register(TargetType.Player, targetId, machineRigidbody);
		// The target radius is half the diagonal of the bounds: a 2 by 2 by 1 box has magnitude 3,
		// so the radius is 1.5.
		PlayerTarget playerTarget = new PlayerTarget(machine.Pieces[0].Rigidbody, gameId, playerId, targetId, machine.Cooldown.BoundsSize.magnitude * 0.5f);
		// The WeaponRaycast is searched for under the first piece's GameObject passed in as
		// machineObject, not under the root.
		WeaponRaycast weaponRaycast = machineObject.GetComponentInChildren<WeaponRaycast>();
		this.WeaponSystem.Register(targetId, weaponRaycast);
		MachineOwnerMonoBehaviour machineOwnerMonoBehaviour = playgroundGameObject.AddComponent<MachineOwnerMonoBehaviour>();
		// Marks the machine as owned locally and not by AI, with the game id and target id
		// recorded on the owner component.
		machineOwnerMonoBehaviour.SetOwnedByMe(true);
		machineOwnerMonoBehaviour.SetOwnedByAi(false);
		machineOwnerMonoBehaviour.SetOwner(gameId, targetId, true);
		MachineInputMonoBehaviour machineInputMonoBehaviour = playgroundGameObject.AddComponent<MachineInputMonoBehaviour>();
		MachineInvisibilityMonoBehaviour machineInvisibilityMonoBehaviour = playgroundGameObject.AddComponent<MachineInvisibilityMonoBehaviour>();
		MachineGroundedMonoBehaviour machineGroundedMonoBehaviour = playgroundGameObject.AddComponent<MachineGroundedMonoBehaviour>();
		MachineStunMonoBehaviour machineStunMonoBehaviour = playgroundGameObject.AddComponent<MachineStunMonoBehaviour>();
		MachineRigidbodyMonoBehaviour machineRigidbodyMonoBehaviour = playgroundGameObject.AddComponent<MachineRigidbodyMonoBehaviour>();
		machineRigidbodyMonoBehaviour.SetRigidbody(machine.Pieces[0].Rigidbody);
		AudioGameObjectComponentImplementor audioGameObjectComponentImplementor = playgroundGameObject.AddComponent<AudioGameObjectComponentImplementor>();
		audioGameObjectComponentImplementor.Initialise(machineObject);
		ThrusterAudioComponentImplementor thrusterAudioComponentImplementor = playgroundGameObject.AddComponent<ThrusterAudioComponentImplementor>();
		thrusterAudioComponentImplementor.Initialise(targetId);
		MachineRotorComponentImplementor machineRotorComponentImplementor = playgroundGameObject.AddComponent<MachineRotorComponentImplementor>();
		machineRotorComponentImplementor.Initialise(machineRigidbody, machineRigidbody.transform.GetComponent<CubeVisual>());
		TankTrackManagerComponentImplementor tankTrackManagerComponentImplementor = playgroundGameObject.AddComponent<TankTrackManagerComponentImplementor>();
		tankTrackManagerComponentImplementor.Initialise(machineRigidbody, machineRigidbody.transform.GetComponent<CubeVisual>());
		TankTrackAudioManagerComponentImplementor tankTrackAudioManagerComponentImplementor = playgroundGameObject.AddComponent<TankTrackAudioManagerComponentImplementor>();
		tankTrackAudioManagerComponentImplementor.Initialise(targetId, machineObject);
		RemoveEntityImplementor removeEntityImplementor = playgroundGameObject.AddComponent<RemoveEntityImplementor>();
		MachinePowerImplementor machinePowerImplementor = playgroundGameObject.AddComponent<MachinePowerImplementor>();
		// The descriptor receives all thirteen components added above plus the PlayerTarget, and
		// it is passed together with targetId to BuildEntity.
		dmm entityDescriptor = new dmm(new object[]
		{
			machineInputMonoBehaviour,
			machineInvisibilityMonoBehaviour,
			machineGroundedMonoBehaviour,
			machineOwnerMonoBehaviour,
			machineStunMonoBehaviour,
			machineRigidbodyMonoBehaviour,
			audioGameObjectComponentImplementor,
			thrusterAudioComponentImplementor,
			machineRotorComponentImplementor,
			tankTrackManagerComponentImplementor,
			tankTrackAudioManagerComponentImplementor,
			removeEntityImplementor,
			machinePowerImplementor,
			playerTarget
		});
		this.EntityFactory.BuildEntity(targetId, entityDescriptor);
	}

	/// <summary>
	/// Builds an entity for every transform of the machine. Modules found on a transform are first
	/// told their owner, while transforms without a BaseModuleMonoBehaviour still get an entity.
	/// </summary>
	private void BuildParts(int gameId, int targetId, MachineState machine, int playerId)
	{
		for (int i = 0; i < machine.Transforms.Count; i++)
		{
			BaseModuleMonoBehaviour module = machine.Transforms[i].GetComponent<BaseModuleMonoBehaviour>();
			if (module != null)
				module.SetOwner(gameId, playerId, targetId, true, false, false);
			this.EntityFactory.BuildEntity(machine.Transforms[i].gameObject);
		}
	}

	/// <summary>
	/// Snaps the machine to the ground, clears its highlight, and raises a step-started event
	/// carrying a SlotData for the local user with this machine.
	/// </summary>
	private void PlaceMachine(int gameId, int playerId, MachineState machine)
	{
		this.SnapToGround(machine.Pieces[0].Rigidbody, machine.Cooldown);
		this.Visibility.ApplyHighlight(false, machine.Root);
		SlotData msg = new SlotData(gameId, Authentication.User.Instance().Username, playerId, true, machine, false);
		this.MachineEvents.RaiseStepStarted(msg);
		this.OnMachineReady(gameId, machine);
	}

	/// <summary>
	/// Positions the rigidbody so that, along its rotated up axis, the bounds' bottom sits 0.2
	/// above the ground point and the centre of mass lies over that point. The rotation is tilted
	/// to the ground normal when the ray hits.
	/// </summary>
	private void SnapToGround(Rigidbody machineRigidbody, TargetPlacement placement)
	{
		Quaternion rotation = this.startArgs.rotation;
		Vector3 spawnPointPosition = this.startArgs.position;
		// The ray starts one bounds-height above the spawn point, so it can find ground slightly
		// above it, and reaches 16 units down.
		Vector3 origin = spawnPointPosition + Vector3.up * placement.BoundsSize.y;
		Vector3 centerOfMass = machineRigidbody.centerOfMass;
		float num = placement.BoundsCenter.y - placement.BoundsSize.y * 0.5f;
		float num2 = centerOfMass.y - num;
		// After this line centerOfMass.y equals the bounds' bottom minus 0.2. Example:
		// BoundsCenter.y 1 and BoundsSize.y 2 give a bottom of 0; a centre of mass at y 0.8 gives
		// num2 0.8 and a new y of -0.2.
		centerOfMass.y -= 0.2f + num2;
		RaycastHit raycastHit;
		bool flag = Physics.Raycast(origin, Vector3.down, out raycastHit, 16f, LayerMasks.BlockArmorMask);
		// On a miss, the snapshot's rotation and position are used unchanged.
		if (flag)
		{
			Quaternion lhs = Quaternion.FromToRotation(Vector3.up, raycastHit.normal);
			rotation = lhs * rotation;
			spawnPointPosition = raycastHit.point;
		}
		// Subtracting the rotated offset puts that offset point on the spawn point: with identity
		// rotation and offset (0,-0.2,0), the body sits 0.2 above it.
		machineRigidbody.position = spawnPointPosition - rotation * centerOfMass;
		machineRigidbody.rotation = rotation;
	}
}
