/*
 * Wires the simulation scene into a dependency container and its engine roots. Each override fills
 * one stage of the installer base: Bind and BindSecondaryServices map contracts to concrete types,
 * AddEngines and SetupComponents inject and register engines and components, SetupViews builds the
 * HUD canvas, and BuildStartupObjects creates eager objects and starts service wiring once startup
 * data is ready. Objects created with new are passed through Inject so their [Inject] members get
 * filled from these bindings.
 */
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class GameInstaller2 : InstallerBase
{
    protected override void OnInstallComplete()
    {
    }

    public override void Bind()
    {
        // Each Bind<T>().AsSingle<U>() maps contract T to concrete type U; BindSelf registers a
        // type under its own type.
        GetContainer().Bind<IGuiScreen>().AsSingle<PauseMenuComponent>();
        GetContainer().Bind<ITargetEventListener>().AsSingle<TargetStateNotifier>();
        GetContainer().Bind<IServiceRequestFactory>().AsSingle<RelationRegistrar>();
        // Unlike the other bindings, this supplies a ready-made instance built around a new
        // TutorialObservable.
        GetContainer().Bind<ITutorialStatus>().AsSingle<SimulationTutorialController>(new SimulationTutorialController(new TutorialObservable()));
        GetContainer().Bind<CubeEditService>().AsSingle<CubeEditor>();
        GetContainer().Bind<LabelBehaviourBase>().AsSingle<TargetLabelPresenter>();
        GetContainer().Bind<IStartupTask>().AsSingle<StartupCheckBehaviour>();
        GetContainer().Bind<INodeRegistry>().AsSingle<FrameworkStartupLogger>();
        GetContainer().Bind<IFsmRegistry>().AsSingle<FsmRegistry>();
        GetContainer().BindSelf<GameStateObserver>();
        GetContainer().Bind<InputMaskService>().AsSingle<InputMaskFilter>();
        GetContainer().BindSelf<ShieldEnergyService>();
        GetContainer().Bind<IPlayerDataProvider>().AsSingle<PlayerDataProvider>();
        GetContainer().BindSelf<CubeRewardHandler>();
        GetContainer().BindSelf<SessionStarter>();
        GetContainer().BindSelf<SpectatorHintController>();
        GetContainer().BindSelf<RespawnViewController>();
        GetContainer().BindSelf<CharacterInputNotifier>();
        GetContainer().BindSelf<CharacterInputRelay>();
        GetContainer().BindSelf<CharacterInputComponent>();
        GetContainer().BindSelf<FloatEventSource>();
        GetContainer().BindSelf<PingBroadcaster>();
        GetContainer().BindSelf<PingEventSource>();
        GetContainer().BindSelf<SynchronizedGameObjectEvent>();
        GetContainer().BindSelf<TransformChangeEvent>();
        GetContainer().Bind<SocialChatBase>().AsSingle<LevelStartState>();
        GetContainer().BindSelf<ChatCommandRegistrar>();
        GetContainer().Bind<GuiComponentFactory>().AsSingle<DefaultGuiComponentFactory>();
        GetContainer().BindSelf<BattleStatsObserver>();
        GetContainer().BindSelf<TwoFloatNotifier>();
        GetContainer().BindSelf<BattleStatsObserver>();
        GetContainer().BindSelf<AIBotSpawner>();
        GetContainer().Bind<PlayerRosterBuilder>().AsSingle<OfflinePlayerRosterBuilder>();
        GetContainer().BindSelf<SceneComponent>();
        GetContainer().Bind<BattleStatsPresenter>().AsSingle<BootstrapStep>();
    }

    public override void AddFrameworkObjects()
    {
        // The ticker is injected, then added to tickables alongside the per-frame engines
        // registered in SetupComponents.
        FrameworkTicker ticker = GetContainer().Inject(new FrameworkTicker());
        tickables.Add(ticker);
    }

    public override void BindSecondaryServices()
    {
        // Network bindings are kept separate from Bind in their own override.
        GetContainer().Bind<IEventDispatcher>().AsSingle<INetworkEvents>();
        GetContainer().Bind<NetworkEventDispatcher>().AsSingle<NetworkEventRouter>();
        GetContainer().Bind<ISpawnPointProvider>().AsSingle<SpawnPointRotator>();
        GetContainer().Bind<ITimeSource>().AsSingle<TimeSource>();
    }

    public override void AddEngines()
    {
        // The action registry is built over the base installer's node registry and handed to the
        // EMP stun engine.
        IActionRegistry actionRegistry = new IActionRegistry(nodeRegistry);
        EmpStunEngine empStunEngine = GetContainer().Inject(new EmpStunEngine(true, actionRegistry));
        enginesRoot.AddEngine(empStunEngine);
        // Also registered for framework destruction, so the engine receives the teardown
        // notification.
        contextNotifier.AddFrameworkDestructionListener(empStunEngine);
    }

    public override void SetupComponents()
    {
        // The pause menu and tutorial bindings are built and registered as GUI screens; each entry
        // is cast with as.
        guiManager.RegisterScreens(new IGuiScreenView[]
        {
            GetContainer().Build<IGuiScreen>() as IGuiScreenView,
            GetContainer().Build<ITutorialStatus>() as IGuiScreenView
        });
        // The battle stats presenter is registered in a separate call.
        guiManager.RegisterScreens(new IGuiScreenView[] { GetContainer().Build<BattleStatsPresenter>() });

        // Each GUI engine is injected and then added to the GUI engine root; those that also go
        // into tickables are the ones given per-frame updates.
        MapPingController mapPingController = GetContainer().Inject(new MapPingController());
        GetGuiEnginesRoot().AddEngine(mapPingController);

        ExpiringObjectsEngine expiringObjectsEngine = GetContainer().Inject(new ExpiringObjectsEngine());
        GetGuiEnginesRoot().AddEngine(expiringObjectsEngine);
        // Of the engines added here, MapPingController, MapPingIndicatorEngine and
        // StaminaRecoveryEngine are not added to tickables.
        tickables.Add(expiringObjectsEngine);

        PingEngine pingEngine = GetContainer().Inject(new PingEngine());
        GetGuiEnginesRoot().AddEngine(pingEngine);
        tickables.Add(pingEngine);

        MapPingIndicatorEngine mapPingIndicatorEngine = GetContainer().Inject(new MapPingIndicatorEngine());
        GetGuiEnginesRoot().AddEngine(mapPingIndicatorEngine);

        PingIndicatorEngine pingIndicatorEngine = GetContainer().Inject(new PingIndicatorEngine());
        GetGuiEnginesRoot().AddEngine(pingIndicatorEngine);
        tickables.Add(pingIndicatorEngine);

        MinimapPingController minimapPingController = GetContainer().Inject(new MinimapPingController());
        GetGuiEnginesRoot().AddEngine(minimapPingController);
        tickables.Add(minimapPingController);

        PingWheelEngine pingWheelEngine = GetContainer().Inject(new PingWheelEngine());
        GetGuiEnginesRoot().AddEngine(pingWheelEngine);
        tickables.Add(pingWheelEngine);

        PingSelectorController pingSelectorController = GetContainer().Inject(new PingSelectorController());
        GetGuiEnginesRoot().AddEngine(pingSelectorController);
        tickables.Add(pingSelectorController);

        StaminaRecoveryEngine staminaRecoveryEngine = GetContainer().Inject(new StaminaRecoveryEngine());
        GetGuiEnginesRoot().AddEngine(staminaRecoveryEngine);

        // From here on, the objects come from the container with Build and are added as components
        // rather than engines.
        IModeListener modeListener = GetContainer().Build<IModeListener>();
        GetGuiEnginesRoot().AddComponent(modeListener);

        CharacterInputRelay characterInputRelay = GetContainer().Build<CharacterInputRelay>();
        GetGuiEnginesRoot().AddComponent(characterInputRelay);
        // Created directly and injected rather than resolved from a binding.
        GetGuiEnginesRoot().AddComponent(GetContainer().Inject(new PlayerMovementInputEventContext()));

        CooldownTimer cooldownTimer = GetContainer().Build<CooldownTimer>();
        GetGuiEnginesRoot().AddComponent(cooldownTimer);

        CharacterInputNotifier characterInputNotifier = GetContainer().Build<CharacterInputNotifier>();
        GetGuiEnginesRoot().AddComponent(characterInputNotifier);

        SceneComponent sceneComponent = GetContainer().Build<SceneComponent>();
        GetGuiEnginesRoot().AddComponent(sceneComponent);
    }

    public override void SetupViews()
    {
        // The base setup runs first, before the HUD is built.
        base.SetupViews();
        // Builds the HUD prefab named by the string table entry and takes its first child as the
        // canvas root.
        GameObject hud = gameObjectFactory.Build(ObfuscatedStrings.GetString(1517030249)).transform.GetChild(0).gameObject;
        CanvasSetup canvasSetup = GetContainer().Inject(new CanvasSetup());
        // CanvasSetup receives its dependencies through injection before it configures that root.
        canvasSetup.Setup(hud);
    }

    public override void BuildStartupObjects()
    {
        // Built eagerly so these objects exist before any session starts, even if nothing requests
        // them.
        GetContainer().Build<CubeRewardHandler>();
        GetContainer().Build<SessionStarter>();
        GetContainer().Build<PlayerSpawnTrigger>();
        // Service wiring is deferred until the startup task reports that its data is ready.
        GetContainer().Build<IStartupTask>().SetDataReadyCallback(sessionData =>
        {
            // Stored in the base installer's field; OnStartRequested begins the service startup
            // sequence.
            serviceWiring = new ServiceWiring(GetContainer());
            serviceWiring.OnStartRequested();
        });
    }
}
