/*
 * Spawns AI-controlled tank machines and provides several smaller pieces that work around them.
 * SpawnAiTankCommand is configured with one machine's data, then executed. It registers the
 * machine with many injected services, builds its entity, grounds it on the spawn point and
 * announces the spawn. PlayerLabelUpdater later resolves a registered machine object back to a
 * display name. The other types serialise four spawn values, strip and rebuild array, by-ref and
 * pointer type modifiers, keep per-entity event handlers, drive the local player's avatar view and
 * fan out character input.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Simulation;
using Simulation.Hardware;
using Simulation.Hardware.Movement;
using Simulation.Hardware.Movement.TankTracks;
using Simulation.Hardware.Weapons;
using Simulation.SinglePlayer;
/// <summary>
/// Configure must be called before Execute, because all per-machine state comes from Configure and
/// the injected services are used without null checks.
/// </summary>
internal sealed class SpawnAiTankCommand  : Svelto.Command.ICommand {
	
	private string _playerName;
	
	/// <summary>
	/// Id that the caller passes in. The machine's entity and most of its registrations use twice
	/// this value instead (see SpawnMachine).
	/// </summary>
	private int _entityId;
	
	private MachineState _machineState;
	
	private int _machineId;
	
	private float _historyClosestPlayerDistance;
	
	private float _deltaMovement;
	
	private PathNode _nextPathNode;
	
	private bool _mayBeVisible;
	
	private SpawningPoint _spawningPoint;
	
	private TargetLinkIndex _targetingService;
	
	private CounterMap _weaponStateService;
	
	private NameRegistry _nameLookupService;
	
	private ActiveTargetChecker _ownershipService;
	
	private TargetHandlerRegistry2 _movementConfigService;
	
	private RigidbodyLocator _rigidbodyRegistry;
	
	private WeaponRaycastRegistry _raycastRegistry;
	
	private TargetRegistry _playerLookupService;
	
	private TargetingService _targetPresentationService;
	
	private TargetHandlerRegistry _scriptVisibilityService;
	
	private CubePrefabProvider _visibilityConfigService;
	
	private TutorialEventHub _entitySpawnService;
	
	private ITaskRegistry _playerNameService;
	
	private TeamColorizer _activationService;
	
	private Svelto.ECS.IEntityFactory _entityFactory;
	
	private Svelto.Factories.IMonoBehaviourFactory _monoBehaviourFactory;
	
	[Svelto.IoC.Inject]
	public  TargetLinkIndex  TargetingService {
		private get {
			return _targetingService;
		}
		set {
			_targetingService = value;
		}
	}
	
	[Svelto.IoC.Inject]
	public CounterMap WeaponStateService {
		private get {
			return _weaponStateService;
		}
		set {
			_weaponStateService = value;
		}
	}
	
	[Svelto.IoC.Inject]
	public NameRegistry NameLookupService {
		private get {
			return _nameLookupService;
		}
		set {
			_nameLookupService = value;
		}
	}
	
	[Svelto.IoC.Inject]
	public ActiveTargetChecker OwnershipService {
		private get {
			return _ownershipService;
		}
		set {
			_ownershipService = value;
		}
	}
	
	[Svelto.IoC.Inject]
	public TargetHandlerRegistry2 MovementConfigService {
		private get {
			return _movementConfigService;
		}
		set {
			_movementConfigService = value;
		}
	}
	
	[Svelto.IoC.Inject]
	public RigidbodyLocator RigidbodyRegistry {
		private get {
			return _rigidbodyRegistry;
		}
		set {
			_rigidbodyRegistry = value;
		}
	}
	
	[Svelto.IoC.Inject]
	public WeaponRaycastRegistry RaycastRegistry {
		private get {
			return _raycastRegistry;
		}
		set {
			_raycastRegistry = value;
		}
	}
	
	[Svelto.IoC.Inject]
	public TargetRegistry PlayerLookupService {
		private get {
			return _playerLookupService;
		}
		set {
			_playerLookupService = value;
		}
	}
	
	[Svelto.IoC.Inject]
	public TargetingService TargetPresentationService {
		private get {
			return _targetPresentationService;
		}
		set {
			_targetPresentationService = value;
		}
	}
	
	[Svelto.IoC.Inject]
	public TargetHandlerRegistry ScriptVisibilityService {
		private get {
			return _scriptVisibilityService;
		}
		set {
			_scriptVisibilityService = value;
		}
	}
	
	[Svelto.IoC.Inject]
	public CubePrefabProvider VisibilityConfigService {
		private get {
			return _visibilityConfigService;
		}
		set {
			_visibilityConfigService = value;
		}
	}
	
	[Svelto.IoC.Inject]
	public TutorialEventHub EntitySpawnService {
		private get {
			return _entitySpawnService;
		}
		set {
			_entitySpawnService = value;
		}
	}
	
	[Svelto.IoC.Inject]
	public ITaskRegistry PlayerNameService {
		private get {
			return _playerNameService;
		}
		set {
			_playerNameService = value;
		}
	}
	
	[Svelto.IoC.Inject]
	public TeamColorizer ActivationService {
		private get {
			return _activationService;
		}
		set {
			_activationService = value;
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
	
	[Svelto.IoC.Inject]
	public Svelto.Factories.IMonoBehaviourFactory MonoBehaviourFactory {
		private get {
			return _monoBehaviourFactory;
		}
		set {
			_monoBehaviourFactory = value;
		}
	}
	
	/// <summary>
	/// Runs the whole spawn synchronously; the command keeps its configured fields afterwards.
	/// </summary>
	public void Execute () {
		SpawnMachine();
	}
	
	/// <summary>
	/// Stores the arguments and returns this so the call can be chained with Execute. Nothing is
	/// checked, so a null state or spawning point only fails later in SpawnMachine.
	/// </summary>
	public SpawnAiTankCommand Configure (int entityId, int machineId, string playerName, MachineState data, PathNode nextPathNode, float historyClosestPlayerDistance, float deltaMovement, bool mayBeVisible, SpawningPoint spawningPoint) {
		_entityId = entityId;
		_machineId = machineId;
		_playerName = playerName;
		_machineState = data;
		_nextPathNode = nextPathNode;
		_historyClosestPlayerDistance = historyClosestPlayerDistance;
		_deltaMovement = deltaMovement;
		_mayBeVisible = mayBeVisible;
		_spawningPoint = spawningPoint;
		return this;
	}
	
	/// <summary>
	/// Order matters here: BuildAiEntity registers the machine and creates its entity before the
	/// root is activated and placed. The spawn event is raised only once the rigidbody sits at its
	/// grounded pose.
	/// </summary>
	private void SpawnMachine () {
		int neededHandlingIndex;
		// The secondary id is always twice the original, so originals 3 and 4 give 6 and 8.
		// Distinct originals therefore never share a secondary id.
		neededHandlingIndex = _entityId * 2;
		_machineState.LastWeaponIndex = neededHandlingIndex;
		// The doubled value arrives in BuildAiEntity as its entityId parameter; _entityId there is
		// still the original.
		BuildAiEntity(neededHandlingIndex);
		// Maps the original id to the doubled id under TargetType.Player, alongside the AddLink
		// call inside BuildAiEntity.
		TargetingService.SetSecondaryValue(TargetType.Player, _entityId, neededHandlingIndex);
		PlayerNameService.Register(_entityId, _playerName);
		NameLookupService.Register(_entityId, _playerName);
		WeaponStateService.Add(_entityId, 0);
		TargetPresentationService.RegisterTeam(TargetType.Player, _entityId, _machineId);
		OwnershipService.Add(TargetType.Player, _entityId);
		_machineState.Root.SetActive(true);
		// Highlight is requested exactly when the machine is not flagged as possibly visible.
		ActivationService.ApplyHighlight(!_mayBeVisible, _machineState.Root);
		UnityEngine.Quaternion spawnPointOrienation;
		spawnPointOrienation = ((UnityEngine.Component)_spawningPoint).transform.rotation;
		UnityEngine.Vector3 spawnPosition;
		spawnPosition = ((UnityEngine.Component)_spawningPoint).transform.position;
		// The spawn pose is taken from the spawning point's transform, then rewritten in place by
		// AlignToGround.
		AlignToGround(_machineState.Cooldown, _machineState.Pieces[0].Rigidbody, ref spawnPosition, ref spawnPointOrienation);
		// Only the first piece's rigidbody is moved; every other reference to the machine's body
		// in this command also uses Pieces[0].
		_machineState.Pieces[0].Rigidbody.position = spawnPosition;
		_machineState.Pieces[0].Rigidbody.rotation = spawnPointOrienation;
		SlotData npcMessage;
		// The message carries both the original id and the machine id, plus a constant true flag,
		// to whoever listens on the spawn service.
		npcMessage = new SlotData(_entityId, _playerName, _machineId, _mayBeVisible, _machineState, true);
		EntitySpawnService.RaiseStepStarted(npcMessage);
	}
	
	/// <summary>
	/// Casts a ray straight down onto the block/armour layer, tilts the rotation to the surface
	/// normal, and shifts the position so the collider bottom ends up just above the hit point.
	/// </summary>
	private void AlignToGround (TargetPlacement bmd, UnityEngine.Rigidbody rb, ref UnityEngine.Vector3 spawnPosition, ref UnityEngine.Quaternion spawnRotation) {
		UnityEngine.Vector3 abovePosition;
		// The ray starts one bounds-height above the spawn point and is 16 units long. Ground more
		// than roughly 16 minus that height below the spawn point is not found.
		abovePosition = spawnPosition + (bmd.BoundsSize.y) * UnityEngine.Vector3.up;
		UnityEngine.Vector3 centerOfMass;
		centerOfMass = rb.centerOfMass;
		float colliderBottom;
		// Example: BoundsCenter.y 1 and BoundsSize.y 2 give colliderBottom 0.
		colliderBottom = bmd.BoundsCenter.y - bmd.BoundsSize.y * 0.5f;
		float distToBottomY;
		distToBottomY = centerOfMass.y - colliderBottom;
		// This sets centerOfMass.y to colliderBottom minus 0.2. With centerOfMass.y 0.8 and
		// colliderBottom 0, distToBottomY is 0.8, so y becomes 0.8 - 1.0 = -0.2.
		centerOfMass.y -= (0.2f) + distToBottomY;
		UnityEngine.RaycastHit hitInfo;
		bool result;
		result = UnityEngine.Physics.Raycast(abovePosition, UnityEngine.Vector3.down, out hitInfo, (16f), LayerMasks.BlockArmorMask);
		// On a miss the position and rotation stay as given, but the offset below is still applied
		// to the original spawn position.
		if (result) {
			UnityEngine.Quaternion rotationAdjust;
			rotationAdjust = UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.up, hitInfo.normal);
			spawnRotation = rotationAdjust * spawnRotation;
			spawnPosition = hitInfo.point;
		}
		// With identity rotation and the numbers above, the result is 0.2 above the hit point,
		// shifted horizontally by minus the centre of mass x and z.
		spawnPosition = spawnPosition - spawnRotation * centerOfMass;
	}
	
	/// <summary>
	/// Builds the AI machine entity under the id passed in (the doubled id), wiring the behaviour
	/// tree, owner, input, stun, rigidbody, audio and track implementors. It then adds
	/// visibility-driven toggles to the rigidbody's object.
	/// </summary>
	private void BuildAiEntity (int entityId) {
		UnityEngine.GameObject gameObject;
		gameObject = _machineState.Root;
		UnityEngine.Rigidbody rb;
		rb = _machineState.Pieces[0].Rigidbody;
		UnityEngine.GameObject rigidbodyObject;
		rigidbodyObject = rb.gameObject;
		// Links the original id to this id, the same pair that SpawnMachine later passes to
		// SetSecondaryValue.
		TargetingService.AddLink(TargetType.Player, _entityId, entityId);
		AIWeaponRaycast weaponRaycast;
		weaponRaycast = rb.GetComponent<AIWeaponRaycast>();
		RaycastRegistry.Register(entityId, weaponRaycast);
		PlayerLookupService.Register(TargetType.Player, entityId, gameObject);
		RigidbodyRegistry.Register(TargetType.Player, entityId, rb);
		// Both handler registrations go to the same injected registry: health state as shot
		// handler, movement state as hit handler.
		MovementConfigService.RegisterShotHandler(TargetType.Player, entityId, _machineState.HealthState);
		MovementConfigService.RegisterHitHandler(TargetType.Player, entityId, _machineState.MovementState);
		ScriptVisibilityService.Register(TargetType.Player, entityId, _machineState.AimState);
		AIEnemyBehaviorTree behaviorTree;
		behaviorTree = gameObject.AddComponent<AIEnemyBehaviorTree>();
		// LoadData runs before SetBehaviorGlobalVariables below, so the tree's data is loaded
		// before its globals are assigned.
		behaviorTree.LoadData();
		AIGameObjectMovementData gameObjectMovementData;
		gameObjectMovementData = new AIGameObjectMovementData();
		gameObjectMovementData.aqub(_entityId);
		gameObjectMovementData.aquc(_playerName);
		gameObjectMovementData.aqud(_machineId);
		AIInputWrapper inputWrapper;
		inputWrapper = rb.GetComponent<AIInputWrapper>();
		UnityEngine.Vector3[] tableBounds;
		// Only entries 0 and 1 of the returned bounds are read here; the whole array is also
		// handed to the movement data.
		tableBounds = CubeFaceHelper.GetBounds(_machineState.Transforms);
		UnityEngine.Vector3 deltaBounds;
		// Height is dropped, so the radius is half the horizontal length of the bounds diagonal.
		// Example: (2,1,4) and (-2,0,1) give (4,0,3), length 5, radius 2.5.
		deltaBounds = tableBounds[0] - tableBounds[1];
		deltaBounds.y = 0;
		float horizontalRadius;
		horizontalRadius = deltaBounds.magnitude * 0.5f;
		gameObjectMovementData.aquh(rb);
		gameObjectMovementData.aqug(horizontalRadius);
		gameObjectMovementData.aquk(_historyClosestPlayerDistance);
		gameObjectMovementData.aqul(_deltaMovement);
		gameObjectMovementData.aquj(tableBounds);
		gameObjectMovementData.aqui(gameObject);
		AIWeaponShootingFeedbackComponent shootingFeedback;
		shootingFeedback = new AIWeaponShootingFeedbackComponent();
		behaviorTree.SetBehaviorGlobalVariables(_nextPathNode, gameObjectMovementData, inputWrapper, weaponRaycast, _machineState.Cooldown.OriginTransform);
		MachineOwnerMonoBehaviour machineOwnerMonoBehaviour;
		machineOwnerMonoBehaviour = gameObject.AddComponent<MachineOwnerMonoBehaviour>();
		// The machine is marked as not owned locally but owned by AI, with the original id and the
		// entity id both recorded.
		machineOwnerMonoBehaviour.SetOwnedByMe(false);
		machineOwnerMonoBehaviour.SetOwnedByAi(true);
		machineOwnerMonoBehaviour.SetOwner(_entityId, entityId, false);
		MachineInputMonoBehaviour machineInputMonoBehaviour;
		machineInputMonoBehaviour = gameObject.AddComponent<MachineInputMonoBehaviour>();
		MachineStunMonoBehaviour machineStunMonoBehaviour;
		machineStunMonoBehaviour = gameObject.AddComponent<MachineStunMonoBehaviour>();
		MachineRigidbodyMonoBehaviour machineRigidbodyMonoBehaviour;
		machineRigidbodyMonoBehaviour = gameObject.AddComponent<MachineRigidbodyMonoBehaviour>();
		machineRigidbodyMonoBehaviour.SetRigidbody(rb);
		RemoveEntityImplementor removeEntityImplementor;
		removeEntityImplementor = gameObject.AddComponent<RemoveEntityImplementor>();
		AssistBonusComponent assistBonus;
		assistBonus = new AssistBonusComponent();
		TargetComponent target;
		target = new TargetComponent();
		AutoRegenHealData autoRegenHeal;
		autoRegenHeal = new AutoRegenHealData();
		ProtectTeamMateBonus protectTeamMateBonus;
		protectTeamMateBonus = new ProtectTeamMateBonus();
		ReloadComponent reload;
		reload = new ReloadComponent();
		HealingAssistBonus healingAssistBonus;
		healingAssistBonus = new HealingAssistBonus();
		SensorComponent sensor;
		sensor = new SensorComponent();
		AIBotIdData botId;
		botId = new AIBotIdData(_entityId, _machineId, entityId);
		AITargetInfo bossTargetInfo;
		bossTargetInfo = new AITargetInfo();
		// Reads the radius back from the movement data after the setters above have run.
		bossTargetInfo.horizontalRadius = gameObjectMovementData.horizontalRadius;
		bossTargetInfo.rigidBody = rb;
		gameObjectMovementData.aque(bossTargetInfo);
		gameObjectMovementData.aquf(_machineState.Cooldown.OriginTransform);
		AIPowerConsumptionData powerConsumption;
		powerConsumption = new AIPowerConsumptionData();
		EffectComponent effect;
		effect = new EffectComponent();
		AudioGameObjectComponentImplementor audioImplementor;
		audioImplementor = gameObject.AddComponent<AudioGameObjectComponentImplementor>();
		audioImplementor.Initialise(rigidbodyObject);
		TankTrackManagerComponentImplementor trackManager;
		trackManager = gameObject.AddComponent<TankTrackManagerComponentImplementor>();
		trackManager.Initialise(rb, rb.transform.GetComponent<CubeVisual>());
		TankTrackAudioManagerComponentImplementor trackAudioManager;
		trackAudioManager = gameObject.AddComponent<TankTrackAudioManagerComponentImplementor>();
		trackAudioManager.Initialise(entityId, rigidbodyObject);
		AIMachineEntityDescriptor entityDescriptor;
		// The descriptor receives every implementor and data object created above in one array;
		// anything added to the machine must be placed in this array to become part of the entity.
		entityDescriptor = new AIMachineEntityDescriptor(new object[] {
			behaviorTree, machineStunMonoBehaviour, machineRigidbodyMonoBehaviour, machineOwnerMonoBehaviour,
			machineInputMonoBehaviour, removeEntityImplementor, botId, gameObjectMovementData,
			assistBonus, target, autoRegenHeal, protectTeamMateBonus, reload, healingAssistBonus,
			inputWrapper, shootingFeedback, powerConsumption, effect, sensor,
			audioImplementor, trackAudioManager, trackManager
		});
		// The entity is created under the doubled id, matching the other registrations made in
		// this method.
		EntityFactory.BuildEntity(entityId, entityDescriptor);
		ToggleOptimizationsOnVisibility optimizationsToggle;
		// The factory is given a callback that adds the toggle to the rigidbody's game object, not
		// to the machine root.
		optimizationsToggle = MonoBehaviourFactory.Build<ToggleOptimizationsOnVisibility>(AddOptimizationsToggle);
		OptimizationsOnVisibilitySettings optimizationSettings;
		optimizationSettings = new OptimizationsOnVisibilitySettings();
		optimizationSettings.maxCameraActivityDistance = 200f;
		optimizationsToggle.InitialiseOptimizationsOnVisibilitySettings(optimizationSettings);
		ToggleScriptsOnVisibility scriptsToggle;
		scriptsToggle = MonoBehaviourFactory.Build<ToggleScriptsOnVisibility>(AddScriptsToggle);
		ScriptsOnVisibilitySettings scriptsOnVisibilitySettings;
		scriptsOnVisibilitySettings = new ScriptsOnVisibilitySettings();
		// Scripts use a 45 to 50 inactivity band and a 200 maximum camera distance; the
		// optimisation toggle shares only the 200 limit.
		scriptsOnVisibilitySettings.cameraLowerInactivityDistance = 45f;
		scriptsOnVisibilitySettings.cameraUpperInactivityDistance = 50f;
		scriptsOnVisibilitySettings.maxCameraActivityDistance = 200f;
		scriptsToggle.InitialiseScriptsOnVisibilitySettings(scriptsOnVisibilitySettings);
	}
	
	/// <summary>
	/// Factory callback; it adds the component to the first piece's rigidbody object each time it
	/// is called.
	/// </summary>
	private ToggleOptimizationsOnVisibility AddOptimizationsToggle () {
		return ((UnityEngine.Component)_machineState.Pieces[0].Rigidbody).gameObject.AddComponent<ToggleOptimizationsOnVisibility>();
	}
	
	private ToggleScriptsOnVisibility AddScriptsToggle () {
		return ((UnityEngine.Component)_machineState.Pieces[0].Rigidbody).gameObject.AddComponent<ToggleScriptsOnVisibility>();
	}
}
/// <summary>
/// Fills a label with a machine's display name once the object is known to the registry and the
/// text normaliser has finished loading.
/// </summary>
internal sealed class PlayerLabelUpdater  : LabelBehaviourBase {
	
	private TargetRegistry _playerLookupService;
	
	private TargetingService _targetPresentationService;
	
	private TargetLinkIndex _targetingService;
	
	private NameRegistry _nameLookupService;
	
	private TextNormalizer _nameFormatService;
	
	private PlayerTeamService _nameDecorationService;
	
	[Svelto.IoC.Inject]
	internal TargetRegistry PlayerLookupService {
		private get {
			return _playerLookupService;
		}
		set {
			_playerLookupService = value;
		}
	}
	
	[Svelto.IoC.Inject]
	internal TargetingService TargetPresentationService {
		private get {
			return _targetPresentationService;
		}
		set {
			_targetPresentationService = value;
		}
	}
	
	[Svelto.IoC.Inject]
	internal TargetLinkIndex TargetingService {
		private get {
			return _targetingService;
		}
		set {
			_targetingService = value;
		}
	}
	
	[Svelto.IoC.Inject]
	internal NameRegistry NameLookupService {
		private get {
			return _nameLookupService;
		}
		set {
			_nameLookupService = value;
		}
	}
	
	[Svelto.IoC.Inject]
	internal TextNormalizer NameFormatService {
		private get {
			return _nameFormatService;
		}
		set {
			_nameFormatService = value;
		}
	}
	
	[Svelto.IoC.Inject]
	internal PlayerTeamService NameDecorationService {
		private get {
			return _nameDecorationService;
		}
		set {
			_nameDecorationService = value;
		}
	}
	
	/// <summary>
	/// Despite the name, this only sets label.text. It yields one frame per wait iteration, so an
	/// object that never gets registered keeps the coroutine waiting indefinitely.
	/// </summary>
	public override System.Collections.IEnumerator CalculateOverallRobotScore (UnityEngine.GameObject targetObject, UILabel label) {
		while (!PlayerLookupService.ContainsObjectKey(TargetType.Player, targetObject)) {
			yield return null;
		}
		while (!NameFormatService.IsLoadComplete()) {
			yield return null;
		}
		int playerIndex;
		// Chain: game object to id, id to the linked value, that value to the raw name, then the
		// raw name to a decorated robot name.
		playerIndex = PlayerLookupService.GetId(TargetType.Player, targetObject);
		int slotIndex;
		slotIndex = TargetingService.GetValue(TargetType.Player, playerIndex);
		string rawName;
		rawName = NameLookupService.GetName(slotIndex);
		string displayName;
		displayName = NameDecorationService.GetRobotName(rawName);
		// Normalisation is skipped only for the local player's own slot.
		if (!TargetPresentationService.IsMe(TargetType.Player, slotIndex)) {
			displayName = NameFormatService.Normalize(displayName);
		}
		label.text = displayName;
	}
}
/// <summary>
/// Carries four spawn values as a flat binary payload.
/// </summary>
internal sealed class SpawnDataSerializable  : SerializableBase {
	
	public SpawnData2 Data;
	
	/// <summary>
	/// Builds the payload from machine hit points, shield, rigidbody health and stun duration, in
	/// that order.
	/// </summary>
	public SpawnDataSerializable (int machineHp, int machineShield, float rigidbodyHealt, float machineStunDuration) {
		Data = new SpawnData2(machineHp, machineShield, rigidbodyHealt, machineStunDuration);
	}
	
	public SpawnDataSerializable (SpawnData2 networkMessage) {
		Data = networkMessage;
	}
	
	public SpawnDataSerializable (byte[] serializedData) : base(serializedData) {
		
	}
	
	/// <summary>
	/// Field order is the wire format. Deserialize reads two Int32 values then two Single values,
	/// so reordering or retyping any of these writes breaks round-tripping.
	/// </summary>
	public override byte[] Serialize () {
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream()) {
			using (System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(memoryStream)) {
				binaryWriter.Write(Data.aido);
				binaryWriter.Write(Data.aidp);
				binaryWriter.Write(Data.acdu);
				binaryWriter.Write(Data.acdv);
				return memoryStream.ToArray();
			}
		}
	}
	
	/// <summary>
	/// Reads the four values back in write order and replaces Data. A buffer shorter than the four
	/// values makes the reader throw.
	/// </summary>
	public override void Deserialize (byte[] serializedData) {
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(serializedData)) {
			using (System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(memoryStream)) {
				int machineHp;
				machineHp = binaryReader.ReadInt32();
				int machineShield;
				machineShield = binaryReader.ReadInt32();
				float rigidbodyHealt;
				rigidbodyHealt = binaryReader.ReadSingle();
				float machineStunDuration;
				machineStunDuration = binaryReader.ReadSingle();
				Data = new SpawnData2(machineHp, machineShield, rigidbodyHealt, machineStunDuration);
			}
		}
	}
}
/// <summary>
/// Feeds one batch of boolean statistics to the timer service.
/// </summary>
internal sealed class ApplyStatsCommand  : Svelto.Command.ICommand, Svelto.Command.Dispatcher.IInjectableCommand, Svelto.Command.IInjectableCommand<object> {
	
	private BoolListData _data;
	
	private GameTimerService _statisticsReporter;
	
	[Svelto.IoC.Inject]
	internal GameTimerService StatisticsReporter {
		private get {
			return _statisticsReporter;
		}
		set {
			_statisticsReporter = value;
		}
	}
	
	/// <summary>
	/// Uses an "as" cast, so anything other than a BoolListData leaves _data null and the following
	/// Execute fails.
	/// </summary>
	public Svelto.Command.ICommand Inject (object magnitude) {
		_data = magnitude as BoolListData;
		return this;
	}
	
	/// <summary>
	/// Ticks with the batch id before processing its values.
	/// </summary>
	public void Execute () {
		StatisticsReporter.Tick(_data.GetId());
		StatisticsReporter.ProcessBatch(_data.GetBools());
	}
}
/// <summary>
/// Takes apart and rebuilds the array, by-ref and pointer layers of a System.Type.
/// </summary>
internal static class TypeModifierHelper  {
	
	/// <summary>
	/// Recurses through every array, by-ref and pointer layer. For example, int[][] and int*&amp;
	/// both return int.
	/// </summary>
	public static System.Type GetUnderlyingType (System.Type currentType) {
		if (currentType.IsByRef || currentType.IsArray || currentType.IsPointer) {
			return TypeModifierHelper.GetUnderlyingType(currentType.GetElementType());
		}
		return currentType;
	}
	
	/// <summary>
	/// Removes at most one layer, and only a non-array one such as by-ref or pointer; arrays are
	/// returned unchanged.
	/// </summary>
	public static System.Type UnwrapElementType (System.Type currentType) {
		if (currentType.HasElementType && !currentType.IsArray) {
			currentType = currentType.GetElementType();
		}
		return currentType;
	}
	
	/// <summary>
	/// In the TypeModifier values, olv 2 marks an array with its rank in olw, 0 marks by-ref and 1
	/// marks pointer. The layers are pushed from the outermost inward.
	/// </summary>
	public static LifoStack<TypeModifier> GetTypeModifiers (System.Type type) {
		LifoStack<TypeModifier> list;
		list = new LifoStack<TypeModifier>();
		System.Type trv;
		trv = type;
		TypeModifier c;
		// Stops at the first type that is not an array, by-ref or pointer. GetElementType is
		// called only after one of those three matched.
		while (true) {
			if (trv.IsArray) {
				c = new TypeModifier();
				c.olv = 2;
				c.olw = trv.GetArrayRank();
				list.Push(c);
			} else if (trv.IsByRef) {
				c = new TypeModifier();
				c.olv = 0;
				list.Push(c);
			} else {
				if (!trv.IsPointer) {
					break;
				}
				c = new TypeModifier();
				c.olv = 1;
				list.Push(c);
			}
			trv = trv.GetElementType();
		}
		return list;
	}
	
	/// <summary>
	/// Peels suffixes off the end of the string one at a time and pushes a modifier for each,
	/// outermost first, matching the order GetTypeModifiers produces.
	/// </summary>
	public static LifoStack<TypeModifier> ParseTypeModifiers (System.String @string) {
		System.String text;
		text = @string;
		LifoStack<TypeModifier> list;
		list = new LifoStack<TypeModifier>();
		// Substring never yields null, so the loop ends only through the break when no suffix
		// matches, or through an exception.
		do {
			if (text.EndsWith(ObfuscatedStrings.GetString(1517060600), System.StringComparison.Ordinal)) {
				TypeModifier c;
				c = new TypeModifier();
				c.olv = 0;
				list.Push(c);
				text = text.Substring(0, text.Length - 1);
			} else if (text.EndsWith(ObfuscatedStrings.GetString(1517060592), System.StringComparison.Ordinal)) {
				TypeModifier d;
				d = new TypeModifier();
				d.olv = 1;
				list.Push(d);
				text = text.Substring(0, text.Length - 1);
			} else if (text.EndsWith(ObfuscatedStrings.GetString(1517060584), System.StringComparison.Ordinal)) {
				TypeModifier e;
				e = new TypeModifier();
				e.olv = 2;
				e.olw = 1;
				list.Push(e);
				// This branch trims two characters and always records a rank-1 array; the two
				// branches before it trim one.
				text = text.Substring(0, text.Length - 2);
			} else {
				if (!text.EndsWith(ObfuscatedStrings.GetString(1517060577), System.StringComparison.Ordinal)) {
					break;
				}
				int arrayRank;
				arrayRank = 1;
				int bracketIndex;
				bracketIndex = -1;
				int i;
				// Scans back from the character before the last one. Each comma raises the rank,
				// and the first '[' ends the scan by forcing i to -1.
				for (i = text.Length - 2; i >= 0; i--) {
					switch (text[i])
					{
						case ',':
							arrayRank++;
							break;
						case '[':
							bracketIndex = i;
							i = -1;
							break;
						default:
							// Any other character between the '[' and the final character is
							// rejected.
							throw new System.InvalidOperationException(ObfuscatedStrings.GetString(1517060570));
					}
				}
				// Reached when the scan runs off the start without finding '['.
				if (bracketIndex < 0) {
					throw new System.InvalidOperationException(ObfuscatedStrings.GetString(1517060552));
				}
				// Example: two commas between '[' and the last character give rank 3, and the text
				// is cut back to just before '['.
				text = text.Substring(0, bracketIndex);
				TypeModifier f;
				f = new TypeModifier();
				f.olv = 2;
				f.olw = arrayRank;
				list.Push(f);
			}
		} while (text != null);
		return list;
	}
	
	/// <summary>
	/// Pops modifiers and wraps the base type in each one, so a stack from GetTypeModifiers or
	/// ParseTypeModifiers rebuilds the layers from the inside out. The stack is emptied by this
	/// call.
	/// </summary>
	public static System.Type ApplyTypeModifiers (System.Type baseType, LifoStack<TypeModifier> braces) {
		System.Type trv;
		trv = baseType;
		while (braces.Count > 0) {
			TypeModifier c;
			c = braces.Pop();
			// An olv value other than 0, 1 or 2 is skipped without changing the type.
			switch (c.olv)
			{
				case 2:
					// Rank 1 uses MakeArrayType() rather than MakeArrayType(1), because the latter
					// produces a multidimensional rank-1 array type, not a vector.
					if (c.olw == 1) {
						trv = trv.MakeArrayType();
					} else {
						trv = trv.MakeArrayType(c.olw);
					}
					break;
				case 0:
					trv = trv.MakeByRefType();
					break;
				case 1:
					trv = trv.MakePointerType();
					break;
			}
		}
		return trv;
	}
}
/// <summary>
/// Groups the movement, input, ownership, visibility, audio and stun pieces of one machine under
/// the id inherited from NodeWithID.
/// </summary>
internal sealed class MachineEntityNode   : Svelto.ECS.NodeWithID {
	public MovementData Position;
	public DriveData Velocity;
	public InputComponent4 Input;
	public OwnerComponent Owner;
	public VisibilityComponent Visibility;
	public AudioComponent3 Audio;
	public StunStateComponent StunState;
	public IMachineStunComponent StunComponent;
}
/// <summary>
/// Groups the controller, render, animation and track pieces of one machine under one id.
/// </summary>
internal sealed class MachineViewNode   : Svelto.ECS.NodeWithID {
	public ChunkState Controller;
	public ControlState Render;
	public AnimationComponent Animation;
	public TrackComponent Track;
}
/// <summary>
/// Keeps one multicast handler per entity id for each of six events; the Invoke methods call it
/// only when one is present.
/// </summary>
internal sealed class EventRegistry  {
	
	public delegate void StartHandler ();
	
	public delegate void ValueChangedHandler (float num);
	
	public delegate void StopHandler ();
	
	public delegate void PauseHandler ();
	
	public delegate void ResumeHandler ();
	
	public delegate void ResetHandler ();
	
	/// <summary>
	/// Each dictionary maps an entity id to a combined delegate. An entry can hold null once all of
	/// its handlers are removed.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, ValueChangedHandler> _valueChangedHandlers = new System.Collections.Generic.Dictionary<int, ValueChangedHandler>();
	
	private System.Collections.Generic.Dictionary<int, ResetHandler> _resetHandlers = new System.Collections.Generic.Dictionary<int, ResetHandler>();
	
	private System.Collections.Generic.Dictionary<int, PauseHandler> _pauseHandlers = new System.Collections.Generic.Dictionary<int, PauseHandler>();
	
	private System.Collections.Generic.Dictionary<int, ResumeHandler> _resumeHandlers = new System.Collections.Generic.Dictionary<int, ResumeHandler>();
	
	private System.Collections.Generic.Dictionary<int, StopHandler> _stopHandlers = new System.Collections.Generic.Dictionary<int, StopHandler>();
	
	private System.Collections.Generic.Dictionary<int, StartHandler> _startHandlers = new System.Collections.Generic.Dictionary<int, StartHandler>();
	
	public void InvokeValueChanged (int entityID, float damage) {
		// Both checks are needed: the key may be absent, and Delegate.Remove leaves null behind
		// after the last handler goes.
		if (_valueChangedHandlers.ContainsKey(entityID) && _valueChangedHandlers[entityID] != null) {
			_valueChangedHandlers[entityID](damage);
		}
	}
	
	public void InvokeReset (int entityID) {
		if (_resetHandlers.ContainsKey(entityID) && _resetHandlers[entityID] != null) {
			_resetHandlers[entityID]();
		}
	}
	
	public void InvokeResume (int entityID) {
		if (_resumeHandlers.ContainsKey(entityID) && _resumeHandlers[entityID] != null) {
			_resumeHandlers[entityID]();
		}
	}
	
	public void InvokePause (int entityID) {
		if (_pauseHandlers.ContainsKey(entityID) && _pauseHandlers[entityID] != null) {
			_pauseHandlers[entityID]();
		}
	}
	
	public void InvokeStop (int entityID) {
		if (_stopHandlers.ContainsKey(entityID) && _stopHandlers[entityID] != null) {
			_stopHandlers[entityID]();
		}
	}
	
	public void InvokeStart (int entityID) {
		if (_startHandlers.ContainsKey(entityID) && _startHandlers[entityID] != null) {
			_startHandlers[entityID]();
		}
	}
	
	/// <summary>
	/// The first handler creates the entry and later ones are combined into it. Adding the same
	/// callback twice makes it run twice per invoke.
	/// </summary>
	public void AddValueChangedHandler (int entityID, ValueChangedHandler callback) {
		if (!_valueChangedHandlers.ContainsKey(entityID)) {
			_valueChangedHandlers.Add(entityID, callback);
		} else {
			_valueChangedHandlers[entityID] = ((ValueChangedHandler)System.Delegate.Combine(_valueChangedHandlers[entityID], callback));
		}
	}
	
	/// <summary>
	/// Uses the indexer getter, so removing for an id that never had a handler throws
	/// KeyNotFoundException. Delegate.Remove drops only the last matching occurrence.
	/// </summary>
	public void RemoveValueChangedHandler (int entityID, ValueChangedHandler callback) {
		_valueChangedHandlers[entityID] = ((ValueChangedHandler)System.Delegate.Remove(_valueChangedHandlers[entityID], callback));
	}
	
	public void AddResetHandler (int entityID, ResetHandler callback) {
		if (!_resetHandlers.ContainsKey(entityID)) {
			_resetHandlers.Add(entityID, callback);
		} else {
			_resetHandlers[entityID] = ((ResetHandler)System.Delegate.Combine(_resetHandlers[entityID], callback));
		}
	}
	
	public void RemoveResetHandler (int entityID, ResetHandler callback) {
		_resetHandlers[entityID] = ((ResetHandler)System.Delegate.Remove(_resetHandlers[entityID], callback));
	}
	
	public void AddResumeHandler (int entityID, ResumeHandler callback) {
		if (!_resumeHandlers.ContainsKey(entityID)) {
			_resumeHandlers.Add(entityID, callback);
		} else {
			_resumeHandlers[entityID] = ((ResumeHandler)System.Delegate.Combine(_resumeHandlers[entityID], callback));
		}
	}
	
	public void RemoveResumeHandler (int entityID, ResumeHandler callback) {
		_resumeHandlers[entityID] = ((ResumeHandler)System.Delegate.Remove(_resumeHandlers[entityID], callback));
	}
	
	public void AddPauseHandler (int entityID, PauseHandler callback) {
		if (!_pauseHandlers.ContainsKey(entityID)) {
			_pauseHandlers.Add(entityID, callback);
		} else {
			_pauseHandlers[entityID] = ((PauseHandler)System.Delegate.Combine(_pauseHandlers[entityID], callback));
		}
	}
	
	public void RemovePauseHandler (int entityID, PauseHandler callback) {
		_pauseHandlers[entityID] = ((PauseHandler)System.Delegate.Remove(_pauseHandlers[entityID], callback));
	}
	
	public void AddStopHandler (int entityID, StopHandler callback) {
		if (!_stopHandlers.ContainsKey(entityID)) {
			_stopHandlers.Add(entityID, callback);
		} else {
			_stopHandlers[entityID] = ((StopHandler)System.Delegate.Combine(_stopHandlers[entityID], callback));
		}
	}
	
	public void RemoveStopHandler (int entityID, StopHandler callback) {
		_stopHandlers[entityID] = ((StopHandler)System.Delegate.Remove(_stopHandlers[entityID], callback));
	}
	
	public void AddStartHandler (int entityID, StartHandler callback) {
		if (!_startHandlers.ContainsKey(entityID)) {
			_startHandlers.Add(entityID, callback);
		} else {
			_startHandlers[entityID] = ((StartHandler)System.Delegate.Combine(_startHandlers[entityID], callback));
		}
	}
	
	public void RemoveStartHandler (int entityID, StartHandler callback) {
		_startHandlers[entityID] = ((StartHandler)System.Delegate.Remove(_startHandlers[entityID], callback));
	}
}
/// <summary>
/// Shows the local player's avatar, either loaded for the current user or picked from a preset map,
/// and reacts to a panel button and to a two-flag visibility toggle.
/// </summary>
internal sealed class LocalPlayerAvatarController   : IInjectionListener {
	
	private PresetAvatarMap _avatarMap;
	
	private AvatarViewLocalPlayer _avatarView;
	
	private Svelto.ServiceLayer.IServiceRequestFactory _serviceRequestFactory;
	
	private CommandBuilder _screenBuilder;
	
	private AvatarMapProvider _avatarMapProvider;
	
	private AvatarImageLoader _avatarImageLoader;
	
	[Svelto.IoC.Inject]
	internal Svelto.ServiceLayer.IServiceRequestFactory ServiceRequestFactory {
		private get {
			return _serviceRequestFactory;
		}
		set {
			_serviceRequestFactory = value;
		}
	}
	
	[Svelto.IoC.Inject]
	internal CommandBuilder ScreenBuilder {
		private get {
			return _screenBuilder;
		}
		set {
			_screenBuilder = value;
		}
	}
	
	[Svelto.IoC.Inject]
	internal AvatarMapProvider AvatarMapProvider {
		private get {
			return _avatarMapProvider;
		}
		set {
			_avatarMapProvider = value;
		}
	}
	
	[Svelto.IoC.Inject]
	internal AvatarImageLoader AvatarImageLoader {
		private get {
			return _avatarImageLoader;
		}
		set {
			_avatarImageLoader = value;
		}
	}
	
	/// <summary>
	/// The preset map is fetched once, as soon as injection completes, so ShowPresetAvatar can use
	/// it without a null check.
	/// </summary>
	void IInjectionListener.OnDependenciesInjected() {
		_avatarMap = AvatarMapProvider.icp();
	}
	
	/// <summary>
	/// Types are compared with exact GetType equality, so subclasses do not match and a null
	/// argument throws. The toggle branch also needs Initialise to have set _avatarView.
	/// </summary>
	public void HandleEvent (object parameters) {
		if (parameters.GetType() == typeof(ButtonType)) {
			ButtonType buttonType;
			buttonType = (ButtonType)parameters;
			if (buttonType == ButtonType.ShowAPanel) {
				OpenAvatarSelection();
			}
		} else if (parameters.GetType() == typeof(ToggleState2) && _avatarView.PartyLeaderCrown != (null) && _avatarView.GreenTick != (null)) {
			// The crown follows _isSlamming and the tick follows _isKicking.
			ToggleState2 visibilityData;
			visibilityData = (ToggleState2)parameters;
			((UnityEngine.Component)_avatarView.PartyLeaderCrown).gameObject.SetActive(visibilityData._isSlamming);
			((UnityEngine.Component)_avatarView.GreenTick).gameObject.SetActive(visibilityData._isKicking);
		}
	}
	
	/// <summary>
	/// Hides the view until the avatar request answers. Failures go to the error reporter and leave
	/// the view hidden.
	/// </summary>
	public void Initialise (AvatarViewLocalPlayer avatarView) {
		_avatarView = avatarView;
		HideView();
		ServiceRequestFactory.Create<AvatarServiceRequest>().SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<FeatureToggle>(OnAvatarAnswer, b => ErrorReporter2.ShowError(b))).Execute();
	}
	
	public void OnAvatarAnswer (FeatureToggle getLastAvatarResponse) {
		// The same setter serves as both callbacks of LoadAvatar. Otherwise, Priority is used as
		// the preset avatar id.
		if (getLastAvatarResponse.Enabled) {
			AvatarImageLoader.LoadAvatar(Authentication.User.Instance().Username, SetAvatarTexture, SetAvatarTexture, false);
		} else {
			ShowPresetAvatar(getLastAvatarResponse.Priority);
		}
		// The view is shown in both branches, right after the load is started or the preset is
		// applied.
		ShowView();
	}
	
	private void ShowPresetAvatar (int currentAvatarId) {
		UnityEngine.Texture2D avatarTexture;
		avatarTexture = _avatarMap.GetAvatarTexture(currentAvatarId);
		SetAvatarTexture(avatarTexture);
	}
	
	private void SetAvatarTexture (UnityEngine.Texture2D avatarTexture) {
		_avatarView.Texture.mainTexture = avatarTexture;
	}
	
	private void OpenAvatarSelection () {
		ScreenBuilder.Build<OpenAvatarSelectionCommand>().Execute();
	}
	
	private void ShowView () {
		((UnityEngine.Component)_avatarView).gameObject.SetActive(true);
	}
	
	private void HideView () {
		((UnityEngine.Component)_avatarView).gameObject.SetActive(false);
	}
}
/// <summary>
/// Fans character input out to every subscribed callback.
/// </summary>
internal sealed class CharacterInputNotifier  : Svelto.ES.Legacy.IComponent, ICharacterInputListener, IEditingHandler, IInputHandler {
	
	private System.Action<CharacterInputArgs> _characterInputCallback;
	
	/// <summary>
	/// Starting with a no-op means the delegate is never null, even after every added callback has
	/// been removed, so HandleCharacterInput needs no null check.
	/// </summary>
	public CharacterInputNotifier () {
		_characterInputCallback = IgnoreInput;
	}
	
	public void AddCharacterInputCallback (System.Action<CharacterInputArgs> callback) {
		_characterInputCallback += callback;
	}
	
	public void RemoveCharacterInputCallback (System.Action<CharacterInputArgs> callback) {
		_characterInputCallback -= callback;
	}
	
	public void HandleCharacterInput (CharacterInputArgs cppLongVector) {
		_characterInputCallback.Invoke(cppLongVector);
	}
	
	private static void IgnoreInput (CharacterInputArgs obj) {
		
	}
}
