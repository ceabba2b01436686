using System;
using Svelto.ServiceLayer;
using UnityEngine;

internal abstract class GameInstallerBase : InstallerBase
{
	bool _useBattleServersFromLogin;
	BattleStatsPresenter _machineControllerEngines;
	OreVisibilitySetupInitializer _oreVisibilitySetupPhotonHandlerInitializer;
	PuzzleSetupInitializer _puzzleSetupPhotonHandlerInitializer;
	StartupNameRequester _configManagerPhotonHandlerInitializer;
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
		IServiceRequestFactory serviceRequestFactory = new RelationRegistrar();
		ConfigService configService = new LocalConfigService();
		
        GameModeChecker.CheckGameMode(serviceRequestFactory, configService, (bool success) =>
		{
			_useBattleServersFromLogin = success;
            base.StartInstall();
		},
		(ServiceBehaviour behaviour) => { Utility.Console.LogError(ObfuscatedStrings.GetString(1517030291), true); });
	}

	public sealed override void Bind ()
	{
		GetInjector().Bind<InputMaskService>().AsSingle<InputMaskFilter>();
		GetInjector().Bind<IServiceRequestFactory>().AsSingle<RelationRegistrar>();
		GetInjector().Bind<INodeRegistry>().AsSingle<NodeRegistry>();
		GetInjector().Bind<SessionData>().AsSingle<StartupDataLoader>();

		BindServices();

		GetInjector().BindSelf<ShieldEnergyService>();
		GetInjector().BindSelf<ProtectTeamMateBonusTracker>();
		GetInjector().BindSelf<DefendTheBaseBonusController>();
		GetInjector().BindSelf<CubeHealTracker>();
		GetInjector().BindSelf<EventRegistry>();
		GetInjector().BindSelf<GameStateTracker>();
		GetInjector().BindSelf<MachineInputDispatcher>();
		GetInjector().BindSelf<NetworkPingMonitor>();
		GetInjector().BindSelf<StartupResetter>();
		GetInjector().BindSelf<StatsReporter>();
		GetInjector().BindSelf<SessionMonitor>();
		GetInjector().BindSelf<ClientUnregisterListener>();
		GetInjector().BindSelf<MachineFireController>();
		GetInjector().Bind<LabelBehaviourBase>().AsSingle<PlayerLabelUpdater>();
		GetInjector().Bind<EventHub>().AsSingle<EventHub>(new EventHub());
		GetInjector().BindSelf<TutorialEventHub>();
		GetInjector().BindSelf<TwoFloatNotifier>();

		if(_useBattleServersFromLogin == true)
		{
			GetInjector().Bind<IServiceRequestFactory>().AsSingle<ComponentRelations>();
			GetInjector().Bind<IBattleDatabaseCommandSender>().AsSingle<BattleDatabaseCommandOnlineSender>();
        }
	}

	public sealed override void BindSecondaryServices ()
	{
		GetInjector().Bind<IEventDispatcher>().AsSingle<INetworkEvents>();
		GetInjector().Bind<ITimeSource>().AsSingle<TimeSource>();
		GetInjector().Bind<LobbyViewBase>().AsSingle<LobbyPlayerListAtlas>();

		BindExtraServices();

		GetInjector().Inject<ProfileInitializer>(new ProfileInitializer());
	}

	public sealed override void AddFrameworkObjects()
	{
		tickables.Add(GetInjector().Build<ShieldEnergyService>());
		tickables.Add(GetInjector().Build<Lifecycle>());
		tickables.Add(GetInjector().Build<DefendTheBaseBonusController>());
		tickables.Add(GetInjector().Build<ProtectTeamMateBonusTracker>());
		tickables.Add(GetInjector().Build<CubeHealTracker>());
		tickables.Add(GetInjector().Build<NetworkPingMonitor>());
		tickables.Add(GetInjector().Build<MachineFireController>());

		PostBindings();
	}

	public sealed override void AddEngines()
	{
		IActionRegistry actionRegistry = new IActionRegistry(nodeRegistry);
		EmpStunEngine empStunEngine = GetInjector().Inject<EmpStunEngine>(new EmpStunEngine(false, actionRegistry));
		enginesRoot.AddEngine(empStunEngine);
		contextNotifier.AddFrameworkDestructionListener(empStunEngine);
	}

	public sealed override void SetupComponents ()
	{
		SharedEngine sharedEngine = GetInjector().Inject<SharedEngine>(new SharedEngine());
		GetEnginesRoot().AddEngine(sharedEngine);

		_machineControllerEngines = GetInjector().Build<BattleStatsPresenter>();
		GetEnginesRoot().AddComponent(_machineControllerEngines);

		guiManager.RegisterScreens(new IGuiScreenView[] { GetInjector().Build<IGuiScreen>() as IGuiScreenView, _machineControllerEngines });

		InjectEngines();

		ViewSpawnEngine viewSpawnEngine = GetInjector().Build<ViewSpawnEngine>();
		viewSpawnEngine.SetGameObjectFactory(gameObjectFactory);
		GetEnginesRoot().AddEngine(viewSpawnEngine);

		IBattleModeSource battleModeSource = GetInjector().Build<IBattleModeSource>();
		GetEnginesRoot().AddComponent(battleModeSource);

		BattleHudController battleHudController = GetInjector().Build<BattleHudController>();
		GetEnginesRoot().AddComponent(battleHudController);

		IModeListener modeListener = GetInjector().Build<IModeListener>();
		GetEnginesRoot().AddComponent(modeListener);

		GetEnginesRoot().AddComponent(GetInjector().Build<CharacterInputHandler>());

		CameraController cameraController = GetInjector().Build<CameraController>();
		GetEnginesRoot().AddComponent(cameraController);

		_oreVisibilitySetupPhotonHandlerInitializer = GetInjector().Inject<OreVisibilitySetupInitializer>(new OreVisibilitySetupInitializer());
		contextNotifier.AddFrameworkInitializationListener(_oreVisibilitySetupPhotonHandlerInitializer);
		contextNotifier.AddFrameworkDestructionListener(_oreVisibilitySetupPhotonHandlerInitializer);

		_puzzleSetupPhotonHandlerInitializer = GetInjector().Inject<PuzzleSetupInitializer>(new PuzzleSetupInitializer());
		contextNotifier.AddFrameworkInitializationListener(_puzzleSetupPhotonHandlerInitializer);
		contextNotifier.AddFrameworkDestructionListener(_puzzleSetupPhotonHandlerInitializer);

		_configManagerPhotonHandlerInitializer = GetInjector().Inject<StartupNameRequester>(new StartupNameRequester());
		contextNotifier.AddFrameworkInitializationListener(_configManagerPhotonHandlerInitializer);
		contextNotifier.AddFrameworkDestructionListener(_configManagerPhotonHandlerInitializer);
	}

	public sealed override void SetupViews()
	{
		BuildManagers();

		base.SetupViews();

		GameObject canvasRoot = gameObjectFactory.Build(ObfuscatedStrings.GetString(1517030249)).transform.GetChild(0).gameObject;
		CanvasSetup canvasSetup = GetInjector().Inject<CanvasSetup>(new CanvasSetup());
		canvasSetup.Setup(canvasRoot);
	}

	public sealed override void BuildStartupObjects()
	{
		BuildSingletons();

		GetInjector().Build<CubeDamageHandler>();
		GetInjector().Build<GameStateTracker>();
		GetInjector().Build<StartupResetter>();
		GetInjector().Build<StatsReporter>();
		GetInjector().Build<SessionMonitor>();
		GetInjector().Build<IStartupTask>().SetDataReadyCallback((SessionData sessionData) =>
		{
			gameLauncher = GetInjector().Inject<GameLauncher>(new GameLauncher(this, sessionData));
			gameLauncher.Launch();
		});
		GetInjector().Build<ClientUnregisterListener>();
	}

	protected override void OnInstallComplete()
	{
	}

	protected GameEventObservable GetRegistry()
	{
		return _contextFramework;
	}
}
