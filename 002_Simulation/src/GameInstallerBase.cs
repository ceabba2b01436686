/*
 * Abstract installer that wires a game session's dependency container, engines, GUI and startup
 * objects. StartInstall first runs a game-mode check and continues the base install only from the
 * callback that receives the result, storing it in a flag that Bind later reads to add online
 * bindings. The sealed overrides are the install steps; all but AddEngines call one abstract hook
 * (BindServices, BindExtraServices, PostBindings, InjectEngines, BuildManagers, BuildSingletons),
 * so subclasses add their objects at fixed points. The game itself launches only when the startup
 * task reports its session data.
 */
using System;
using Svelto.ServiceLayer;
using UnityEngine;

internal abstract class GameInstallerBase : InstallerBase
{
	/// <summary>
	/// Set from the game-mode check result just before base.StartInstall runs; Bind reads it to
	/// decide on the online request factory and battle database sender.
	/// </summary>
	bool _useBattleServersFromLogin;
	/// <summary>
	/// Built in SetupComponents and used both as a GUI engines-root component and as a registered
	/// GUI screen.
	/// </summary>
	BattleStatsPresenter _machineControllerEngines;
	OreVisibilitySetupInitializer _oreVisibilitySetupPhotonHandlerInitializer;
	PuzzleSetupInitializer _puzzleSetupPhotonHandlerInitializer;
	StartupNameRequester _configManagerPhotonHandlerInitializer;
	/// <summary>
	/// Created with the installer and handed to subclasses through GetRegistry.
	/// </summary>
	GameEventObservable _contextFramework = new GameEventObservable();

	protected abstract void BindServices();
	protected abstract void BindExtraServices();
	protected abstract void PostBindings();
	protected abstract void InjectEngines();
	protected abstract void BuildManagers();
	protected abstract void BuildSingletons();

	protected GameInstallerBase()
	{
	}

	protected override void StartInstall () 
	{
		_LoadCustomData ();
	}

    void _LoadCustomData()
    {
		// The request factory and config service for the check are built directly, not taken from
		// the container.
		IServiceRequestFactory serviceRequestFactory = new RelationRegistrar();
		ConfigService configService = new LocalConfigService();
		
        // If the error callback fires instead, only an error is logged; this method then does not
        // continue the install.
        GameModeChecker.CheckGameMode(serviceRequestFactory, configService, (bool success) =>
		{
			_useBattleServersFromLogin = success;
            // The flag is assigned before the base install continues, so it holds the check result
            // by the time Bind reads it.
            base.StartInstall();
		},
		(ServiceBehaviour behaviour) => { Utility.Console.LogError(ObfuscatedStrings.GetString(1517030291), true); });
	}

	public sealed override void Bind ()
	{
		GetContainer().Bind<InputMaskService>().AsSingle<InputMaskFilter>();
		GetContainer().Bind<IServiceRequestFactory>().AsSingle<RelationRegistrar>();
		GetContainer().Bind<INodeRegistry>().AsSingle<NodeRegistry>();
		GetContainer().Bind<SessionData>().AsSingle<StartupDataLoader>();

		// Subclass services are bound after the four core singletons and before the shared
		// BindSelf types.
		BindServices();

		GetContainer().BindSelf<ShieldEnergyService>();
		GetContainer().BindSelf<ProtectTeamMateBonusTracker>();
		GetContainer().BindSelf<DefendTheBaseBonusController>();
		GetContainer().BindSelf<CubeHealTracker>();
		GetContainer().BindSelf<EventRegistry>();
		GetContainer().BindSelf<GameStateTracker>();
		GetContainer().BindSelf<MachineInputDispatcher>();
		GetContainer().BindSelf<NetworkPingMonitor>();
		GetContainer().BindSelf<StartupResetter>();
		GetContainer().BindSelf<StatsReporter>();
		GetContainer().BindSelf<SessionMonitor>();
		GetContainer().BindSelf<ClientUnregisterListener>();
		GetContainer().BindSelf<MachineFireController>();
		GetContainer().Bind<LabelBehaviourBase>().AsSingle<PlayerLabelUpdater>();
		GetContainer().Bind<EventHub>().AsSingle<EventHub>(new EventHub());
		GetContainer().BindSelf<TutorialEventHub>();
		GetContainer().BindSelf<TwoFloatNotifier>();
		GetContainer().BindSelf<Lifecycle>();

		// When the game-mode check reported success, IServiceRequestFactory is bound a second
		// time, to ComponentRelations, and the online battle database command sender is bound.
		if(_useBattleServersFromLogin == true)
		{
			GetContainer().Bind<IServiceRequestFactory>().AsSingle<ComponentRelations>();
			GetContainer().Bind<IBattleDatabaseCommandSender>().AsSingle<BattleDatabaseCommandOnlineSender>();
        }
	}

	public sealed override void BindSecondaryServices ()
	{
		GetContainer().Bind<IEventDispatcher>().AsSingle<INetworkEvents>();
		GetContainer().Bind<ITimeSource>().AsSingle<TimeSource>();
		GetContainer().Bind<LobbyViewBase>().AsSingle<LobbyPlayerListAtlas>();

		BindExtraServices();

		// ProfileInitializer is created and injected here, after subclass extra services are
		// bound, and is not kept.
		GetContainer().Inject<ProfileInitializer>(new ProfileInitializer());
	}

	public sealed override void AddFrameworkObjects()
	{
		// These services are built from the container and added to tickables; PostBindings runs
		// only after all seven exist.
		tickables.Add(GetContainer().Build<ShieldEnergyService>());
		tickables.Add(GetContainer().Build<Lifecycle>());
		tickables.Add(GetContainer().Build<DefendTheBaseBonusController>());
		tickables.Add(GetContainer().Build<ProtectTeamMateBonusTracker>());
		tickables.Add(GetContainer().Build<CubeHealTracker>());
		tickables.Add(GetContainer().Build<NetworkPingMonitor>());
		tickables.Add(GetContainer().Build<MachineFireController>());

		PostBindings();
	}

	public sealed override void AddEngines()
	{
		// One action registry over the node registry is passed to the EMP stun engine.
		IActionRegistry actionRegistry = new IActionRegistry(nodeRegistry);
		EmpStunEngine empStunEngine = GetContainer().Inject<EmpStunEngine>(new EmpStunEngine(false, actionRegistry));
		// The EMP stun engine is also registered for framework destruction, and the
		// stunned-machine engine is also added to tickables, so each gets a second kind of
		// callback besides engine membership.
		enginesRoot.AddEngine(empStunEngine);
		contextNotifier.AddFrameworkDestructionListener(empStunEngine);
		StunnedMachineEngine stunnedMachineEngine = GetContainer().Inject<StunnedMachineEngine>(new StunnedMachineEngine());
		enginesRoot.AddEngine(stunnedMachineEngine);
		tickables.Add(stunnedMachineEngine);
	}

	public sealed override void SetupComponents ()
	{
		// SharedEngine goes on the GUI engines root, not on the enginesRoot used in AddEngines.
		SharedEngine sharedEngine = GetContainer().Inject<SharedEngine>(new SharedEngine());
		GetGuiEnginesRoot().AddEngine(sharedEngine);

		_machineControllerEngines = GetContainer().Build<BattleStatsPresenter>();
		GetGuiEnginesRoot().AddComponent(_machineControllerEngines);

		// Registers the container's IGuiScreen, cast to IGuiScreenView, together with the battle
		// stats presenter built just above.
		guiManager.RegisterScreens(new IGuiScreenView[] { GetContainer().Build<IGuiScreen>() as IGuiScreenView, _machineControllerEngines });

		// Subclass engines are injected after the shared GUI engine and screens exist and before
		// the view spawn engine and the other GUI components are added.
		InjectEngines();

		ViewSpawnEngine viewSpawnEngine = GetContainer().Build<ViewSpawnEngine>();
		// The view spawn engine is given the installer's game object factory before it joins the
		// GUI engines root.
		viewSpawnEngine.SetGameObjectFactory(gameObjectFactory);
		GetGuiEnginesRoot().AddEngine(viewSpawnEngine);

		IBattleModeSource battleModeSource = GetContainer().Build<IBattleModeSource>();
		GetGuiEnginesRoot().AddComponent(battleModeSource);

		BattleHudController battleHudController = GetContainer().Build<BattleHudController>();
		GetGuiEnginesRoot().AddComponent(battleHudController);

		IModeListener modeListener = GetContainer().Build<IModeListener>();
		GetGuiEnginesRoot().AddComponent(modeListener);

		GetGuiEnginesRoot().AddComponent(GetContainer().Build<CharacterInputHandler>());

		CameraController cameraController = GetContainer().Build<CameraController>();
		GetGuiEnginesRoot().AddComponent(cameraController);

		// Each of the three initializers is injected, registered for both framework initialization
		// and destruction, and kept in a field.
		_oreVisibilitySetupPhotonHandlerInitializer = GetContainer().Inject<OreVisibilitySetupInitializer>(new OreVisibilitySetupInitializer());
		contextNotifier.AddFrameworkInitializationListener(_oreVisibilitySetupPhotonHandlerInitializer);
		contextNotifier.AddFrameworkDestructionListener(_oreVisibilitySetupPhotonHandlerInitializer);

		_puzzleSetupPhotonHandlerInitializer = GetContainer().Inject<PuzzleSetupInitializer>(new PuzzleSetupInitializer());
		contextNotifier.AddFrameworkInitializationListener(_puzzleSetupPhotonHandlerInitializer);
		contextNotifier.AddFrameworkDestructionListener(_puzzleSetupPhotonHandlerInitializer);

		_configManagerPhotonHandlerInitializer = GetContainer().Inject<StartupNameRequester>(new StartupNameRequester());
		contextNotifier.AddFrameworkInitializationListener(_configManagerPhotonHandlerInitializer);
		contextNotifier.AddFrameworkDestructionListener(_configManagerPhotonHandlerInitializer);
	}

	public sealed override void SetupViews()
	{
		// Subclass managers are built before the base view setup runs.
		BuildManagers();

		base.SetupViews();

		// Builds a prefab by a string fetched by id and takes its first child as the canvas root,
		// so that prefab needs at least one child.
		GameObject canvasRoot = gameObjectFactory.Build(ObfuscatedStrings.GetString(1517030249)).transform.GetChild(0).gameObject;
		CanvasSetup canvasSetup = GetContainer().Inject<CanvasSetup>(new CanvasSetup());
		canvasSetup.Setup(canvasRoot);
	}

	public sealed override void BuildStartupObjects()
	{
		BuildSingletons();

		// These Build calls create the startup objects; their results are not kept.
		GetContainer().Build<CubeDamageHandler>();
		GetContainer().Build<GameStateTracker>();
		GetContainer().Build<StartupResetter>();
		GetContainer().Build<StatsReporter>();
		GetContainer().Build<SessionMonitor>();
		// Launch waits for the startup task's data-ready callback, which supplies the SessionData
		// given to GameLauncher along with this installer.
		GetContainer().Build<IStartupTask>().SetDataReadyCallback((SessionData sessionData) =>
		{
			gameLauncher = GetContainer().Inject<GameLauncher>(new GameLauncher(this, sessionData));
			gameLauncher.Launch();
		});
		GetContainer().Build<ClientUnregisterListener>();
		GetContainer().Build<PlayerSpawnTrigger>();
	}

	protected override void OnInstallComplete()
	{
	}

	/// <summary>
	/// Gives subclasses the observable created with the installer.
	/// </summary>
	protected GameEventObservable GetRegistry()
	{
		return _contextFramework;
	}
}
