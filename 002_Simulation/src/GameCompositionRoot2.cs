/*
 * Composition root for the simulation scene. Bind and BindSecondaryServices fill the IoC container
 * with type mappings. The later steps build or inject engines and components, then register them
 * with the game engines root, the GUI engines root, the tickables list and the context notifier.
 * RegisterEngines reads _genericObservable, created inside Bind, and _sharedEngine, created in
 * SetupComponents, so both of those steps must run before it. BuildStartupObjects builds services
 * eagerly but creates ServiceWiring only when the startup task reports its SessionData.
 */
using System;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class GameCompositionRoot2 : InstallerBase
{
    /// <summary>
    /// Built in SetupComponents, then registered both as a GUI component and as a screen.
    /// </summary>
    BattleStatsPresenter _battleStatsPresenter;
    /// <summary>
    /// Added to both the initialization and destruction listener lists in SetupComponents.
    /// </summary>
    StartupNameRequester _startupNameRequester;
    /// <summary>
    /// Created in BindGameplayServices, bound into the container and also passed straight to the
    /// spawn engine's TargetObserver, so both use one instance.
    /// </summary>
    GenericObservable _genericObservable;
    /// <summary>
    /// Set in SetupComponents and added to the GUI engines root there, then added again to the game
    /// engines root in RegisterEngines, so one instance serves both roots.
    /// </summary>
    SharedEngine _sharedEngine;

    public GameCompositionRoot2()
    {
    }

    /// <summary>
    /// Registers mappings only. AsSingle gives each binding one shared implementation instance, and
    /// BindSelf maps a concrete type to itself. BindGameplayServices runs last, which also creates
    /// the GenericObservable instance that later steps rely on.
    /// </summary>
    public override void Bind()
    {
        GetContainer().Bind<IServiceRequestFactory>().AsSingle<RelationRegistrar>();
        GetContainer().Bind<IGameServiceFactory>().AsSingle<GameServiceFactory>();
        GetContainer().Bind<INodeRegistry>().AsSingle<NodeRegistry>();
        GetContainer().Bind<SessionData>().AsSingle<PracticeModeStarter>();
        GetContainer().Bind<IGuiScreen>().AsSingle<PauseMenuController2>();
        GetContainer().Bind<CubeEditService>().AsSingle<DefaultCubeEditService>();
        GetContainer().Bind<BattleStatsPresenter>().AsSingle<BootstrapStep>();
        GetContainer().Bind<ITargetEventListener>().AsSingle<TargetStateNotifier>();
        GetContainer().BindSelf<BattleStatsPresenter2>();
        GetContainer().BindSelf<SpectatorHintController>();
        GetContainer().BindSelf<RespawnViewController>();
        GetContainer().BindSelf<MatchFlowController>();
        GetContainer().BindSelf<SurrenderVoteController>();
        GetContainer().BindSelf<GameTimerService>();
        GetContainer().BindSelf<ShieldEnergyService>();
        GetContainer().BindSelf<InventoryService>();
        GetContainer().BindSelf<HealAssistBonusHandler>();
        GetContainer().Bind<InputMaskService>().AsSingle<InputMaskFilter>();
        GetContainer().Bind<IStartupTask>().AsSingle<LobbyLoadingBootstrapper>();
        GetContainer().BindSelf<CharacterInputRelay>();
        GetContainer().BindSelf<CharacterInputComponent>();
        GetContainer().BindSelf<FloatEventSource>();
        GetContainer().BindSelf<PingBroadcaster>();
        GetContainer().BindSelf<PingEventSource>();
        GetContainer().BindSelf<SynchronizedGameObjectEvent>();
        GetContainer().BindSelf<TransformChangeEvent>();
        GetContainer().Bind<IOverclockLevelView>().AsSingle<OverclockLevelPresenter>();
        GetContainer().BindSelf<ProtectTeamMateBonusTracker>();
        GetContainer().BindSelf<DefendTheBaseBonusController>();
        GetContainer().BindSelf<CubeHealTracker>();
        GetContainer().BindSelf<EventRegistry>();
        GetContainer().BindSelf<Lifecycle>();
        GetContainer().BindSelf<MachineInputDispatcher>();
        GetContainer().BindSelf<NetworkPingMonitor>();
        GetContainer().BindSelf<StartupResetter>();
        GetContainer().BindSelf<StatsReporter>();
        GetContainer().BindSelf<MatchStatsCollector>();
        GetContainer().BindSelf<ClientUnregisterListener>();
        GetContainer().BindSelf<MachineFireController>();
        GetContainer().Bind<LabelBehaviourBase>().AsSingle<PlayerLabelUpdater>();
        // Binds a ready-made instance rather than a type, so this exact EventHub is what the
        // container hands out.
        GetContainer().Bind<EventHub>().AsSingle<EventHub>(new EventHub());
        GetContainer().BindSelf<TeamDeathmatchStatsPresenter>();
        GetContainer().BindSelf<ScoreTracker>();
        GetContainer().BindSelf<TwoFloatNotifier>();
        GetContainer().BindSelf<ValueObservable>();
        GetContainer().BindSelf<EventObservable>();
        GetContainer().BindSelf<IntEventObservable>();
        GetContainer().Bind<GuiComponentFactory>().AsSingle<DefaultGuiComponentFactory>();
        BindGameplayServices();
    }

    public override void BindSecondaryServices()
    {
        GetContainer().Bind<IEventDispatcher>().AsSingle<INetworkEvents>();
        GetContainer().Bind<NetworkEventDispatcher>().AsSingle<NetworkEventRouter>();
        GetContainer().Bind<ISpawnPointProvider>().AsSingle<SpawnPointRotator>();
        GetContainer().Bind<ITimeSource>().AsSingle<TimeSource>();
        GetContainer().Bind<LobbyViewBase>().AsSingle<LobbyPlayerListAtlas>();
        GetContainer().BindSelf<CubeDamageHandler>();
        // The ProfileInitializer is injected here but not kept in a field or added to any list.
        GetContainer().Inject(new ProfileInitializer());
    }

    public override void AddFrameworkObjects()
    {
        // Each of these seven controllers is built through the container and added to tickables;
        // none of them goes to an engines root here.
        tickables.Add(GetContainer().Build<Lifecycle>());
        tickables.Add(GetContainer().Build<DefendTheBaseBonusController>());
        tickables.Add(GetContainer().Build<ProtectTeamMateBonusTracker>());
        tickables.Add(GetContainer().Build<CubeHealTracker>());
        tickables.Add(GetContainer().Build<NetworkPingMonitor>());
        tickables.Add(GetContainer().Build<MachineFireController>());
        tickables.Add(GetContainer().Build<MatchFlowController>());
    }

    /// <summary>
    /// Each engine is constructed, injected and added to the game engines root. Only the ones also
    /// added to tickables get tick calls, so adding or dropping that line changes whether an engine
    /// is updated.
    /// </summary>
    public override void RegisterEngines()
    {
        // Uses the observable from BindGameplayServices; if Bind had not run first, the observer
        // would wrap null.
        SpawnPointEngine spawnPointEngine = GetContainer().Inject(new SpawnPointEngine(new TargetObserver(_genericObservable)));
        enginesRoot.AddEngine(spawnPointEngine);

        AutoRegenHealEngine autoRegenHealEngine = GetContainer().Inject(new AutoRegenHealEngine());
        enginesRoot.AddEngine(autoRegenHealEngine);
        tickables.Add(autoRegenHealEngine);

        AssistBonusEngine assistBonusEngine = GetContainer().Inject(new AssistBonusEngine());
        enginesRoot.AddEngine(assistBonusEngine);

        CollisionDamageEngine collisionDamageEngine = GetContainer().Inject(new CollisionDamageEngine());
        enginesRoot.AddEngine(collisionDamageEngine);
        tickables.Add(collisionDamageEngine);

        DeathEngine deathEngine = GetContainer().Inject(new DeathEngine());
        enginesRoot.AddEngine(deathEngine);
        tickables.Add(deathEngine);

        RespawnEngine respawnEngine = GetContainer().Inject(new RespawnEngine());
        enginesRoot.AddEngine(respawnEngine);
        tickables.Add(respawnEngine);

        HealingAssistEngine healingAssistEngine = GetContainer().Inject(new HealingAssistEngine());
        enginesRoot.AddEngine(healingAssistEngine);

        VisibilityEngine visibilityEngine = GetContainer().Inject(new VisibilityEngine());
        enginesRoot.AddEngine(visibilityEngine);
        tickables.Add(visibilityEngine);

        KillAssistEngine killAssistEngine = GetContainer().Inject(new KillAssistEngine());
        enginesRoot.AddEngine(killAssistEngine);
        tickables.Add(killAssistEngine);

        BuffEngine buffEngine = GetContainer().Inject(new BuffEngine());
        enginesRoot.AddEngine(buffEngine);
        tickables.Add(buffEngine);

        AIWeaponFeedbackEngine weaponFeedbackEngine = GetContainer().Inject(new AIWeaponFeedbackEngine());
        enginesRoot.AddEngine(weaponFeedbackEngine);

        OverheatEngine overheatEngine = GetContainer().Inject(new OverheatEngine());
        enginesRoot.AddEngine(overheatEngine);
        tickables.Add(overheatEngine);

        AIWeaponCategoryEngine weaponCategoryEngine = GetContainer().Inject(new AIWeaponCategoryEngine());
        enginesRoot.AddEngine(weaponCategoryEngine);

        // The three observables come from the container. Each is wrapped in a matching adapter,
        // and the aggregator engine receives all three adapters.
        ValueObservable valueObservable = GetContainer().Build<ValueObservable>();
        EventObservable eventObservable = GetContainer().Build<EventObservable>();
        IntEventObservable intEventObservable = GetContainer().Build<IntEventObservable>();
        ValueEventAdapter valueEventAdapter = new ValueEventAdapter(valueObservable);
        EventAdapter eventAdapter = new EventAdapter(eventObservable);
        IntEventAdapter intEventAdapter = new IntEventAdapter(intEventObservable);
        EventAggregatorEngine eventAggregatorEngine = GetContainer().Inject(new EventAggregatorEngine(valueEventAdapter, eventAdapter, intEventAdapter));
        enginesRoot.AddEngine(eventAggregatorEngine);

        enginesRoot.AddEngine(_sharedEngine);

        // A single signal links the two engines below: PlayerSpawnEngine gets the signal itself
        // and GameEndEngine gets an observer over it. Creating either with a separate instance
        // would disconnect them.
        SignalObservable gameEndSignal = new SignalObservable();
        GameEndObserver gameEndObserver = new GameEndObserver(gameEndSignal);

        PlayerSpawnEngine playerSpawnEngine = GetContainer().Inject(new PlayerSpawnEngine(gameEndSignal));
        enginesRoot.AddEngine(playerSpawnEngine);
        tickables.Add(playerSpawnEngine);

        GameEndEngine gameEndEngine = GetContainer().Inject(new GameEndEngine(gameEndObserver));
        enginesRoot.AddEngine(gameEndEngine);
        tickables.Add(gameEndEngine);

        AIVisibilityEngine aiVisibilityEngine = GetContainer().Inject(new AIVisibilityEngine());
        enginesRoot.AddEngine(aiVisibilityEngine);
        tickables.Add(aiVisibilityEngine);

        StatsSyncEngine statsSyncEngine = GetContainer().Inject(new StatsSyncEngine());
        enginesRoot.AddEngine(statsSyncEngine);

        // Built on the base class's nodeRegistry. The EMP engine also joins the destruction
        // listeners, so it is notified when the framework is torn down.
        IActionRegistry actionRegistry = new IActionRegistry(nodeRegistry);
        EmpStunEngine empStunEngine = GetContainer().Inject(new EmpStunEngine(true, actionRegistry));
        enginesRoot.AddEngine(empStunEngine);
        contextNotifier.AddFrameworkDestructionListener(empStunEngine);
    }

    public override void SetupComponents()
    {
        // Must be created here, before RegisterEngines adds the same instance to the game engines
        // root.
        _sharedEngine = GetContainer().Inject(new SharedEngine());
        GetGuiEnginesRoot().AddEngine(_sharedEngine);

        _battleStatsPresenter = GetContainer().Build<BattleStatsPresenter>();
        GetGuiEnginesRoot().AddComponent(_battleStatsPresenter);

        // Registers two screens: whatever IGuiScreen resolves to (Bind maps it to
        // PauseMenuController2), cast to IGuiScreenView, and the battle stats presenter.
        guiManager.RegisterScreens(new IGuiScreenView[] { GetContainer().Build<IGuiScreen>() as IGuiScreenView, _battleStatsPresenter });

        MapPingController mapPingController = GetContainer().Inject(new MapPingController());
        GetGuiEnginesRoot().AddEngine(mapPingController);

        ExpiringObjectsEngine expiringObjectsEngine = GetContainer().Inject(new ExpiringObjectsEngine());
        GetGuiEnginesRoot().AddEngine(expiringObjectsEngine);
        // GUI engines that need updates are added to tickables as well as to the GUI engines root,
        // the same pattern as in RegisterEngines.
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

        SurrenderVoteController surrenderVoteController = GetContainer().Build<SurrenderVoteController>();
        GetGuiEnginesRoot().AddComponent(surrenderVoteController);
        tickables.Add(surrenderVoteController);

        // HitSoundPlayer is injected here but not stored or registered.
        GetContainer().Inject(new HitSoundPlayer());

        CharacterInputRelay characterInputRelay = GetContainer().Build<CharacterInputRelay>();
        GetGuiEnginesRoot().AddComponent(characterInputRelay);
        GetGuiEnginesRoot().AddComponent(GetContainer().Inject(new PlayerMovementInputEventContext()));

        CooldownTimer cooldownTimer = GetContainer().Build<CooldownTimer>();
        GetGuiEnginesRoot().AddComponent(cooldownTimer);

        IBattleModeSource battleModeSource = GetContainer().Build<IBattleModeSource>();
        GetGuiEnginesRoot().AddComponent(battleModeSource);

        ModeSelector modeSelector = GetContainer().Build<ModeSelector>();
        GetGuiEnginesRoot().AddComponent(modeSelector);

        IModeListener modeListener = GetContainer().Build<IModeListener>();
        GetGuiEnginesRoot().AddComponent(modeListener);

        GetGuiEnginesRoot().AddComponent(GetContainer().Build<CharacterInputHandler>());

        CameraController cameraController = GetContainer().Build<CameraController>();
        GetGuiEnginesRoot().AddComponent(cameraController);

        // Kept in a field and added to both notifier lists, so it receives both the initialization
        // and the destruction callbacks.
        _startupNameRequester = GetContainer().Inject(new StartupNameRequester());
        contextNotifier.AddFrameworkInitializationListener(_startupNameRequester);
        contextNotifier.AddFrameworkDestructionListener(_startupNameRequester);

        AddSceneComponent();
    }

    public override void SetupViews()
    {
        // Two objects are built by key before base.SetupViews and a third after it.
        gameObjectFactory.Build(ObfuscatedStrings.GetString(1517030106));
        gameObjectFactory.Build(ObfuscatedStrings.GetString(1517030164));

        base.SetupViews();

        // The canvas root is the first child of the third built object; GetChild(0) throws if that
        // object has no children.
        GameObject canvasRoot = gameObjectFactory.Build(ObfuscatedStrings.GetString(1517030249)).transform.GetChild(0).gameObject;
        CanvasSetup canvasSetup = GetContainer().Inject(new CanvasSetup());
        canvasSetup.Setup(canvasRoot);
    }

    public override void BuildStartupObjects()
    {
        // These services are built now so they exist before any session data arrives.
        GetContainer().Build<ShieldEnergyService>();
        GetContainer().Build<InventoryService>();
        GetContainer().Build<HealAssistBonusHandler>();
        // Resolves through the IStatsService binding that BindGameplayServices maps to
        // MatchStatsCollector.
        GetContainer().Build<IStatsService>();
        GetContainer().Build<CubeDamageHandler>();
        GetContainer().Build<Lifecycle>();
        GetContainer().Build<StartupResetter>();
        GetContainer().Build<StatsReporter>();
        GetContainer().Build<MatchStatsCollector>();
        GetContainer().Build<PlayerSpawnTrigger>();
        // ServiceWiring exists only after the startup task calls back with SessionData. Each call
        // creates a new wiring and runs OnStartRequested on it, so serviceWiring stays unset until
        // then.
        GetContainer().Build<IStartupTask>().SetDataReadyCallback(new Action<SessionData>((SessionData sessionData) =>
        {
            serviceWiring = new ServiceWiring(GetContainer());
            serviceWiring.OnStartRequested();
        }));
        GetContainer().Build<ClientUnregisterListener>();
    }

    protected override void OnTeardown()
    {
    }

    private void BindGameplayServices()
    {
        // Called at the end of Bind, so these gameplay mappings are in place before any build step
        // runs.
        GetContainer().Bind<MechInputManager>().AsSingle<DefaultMechInputManager>();
        GetContainer().Bind<PlayerTargetTracker>().AsSingle<BotEntityBuilder>();
        GetContainer().BindSelf<AIBotSpawner>();
        GetContainer().Bind<SessionStarter>().AsSingle<DispatchOnStep>();
        GetContainer().Bind<PlayerRosterBuilder>().AsSingle<OfflinePlayerRosterBuilder>();
        GetContainer().Bind<SessionData>().AsSingle<PracticeModeStarter>();
        GetContainer().Bind<SceneComponent>().AsSingle<DefaultSceneComponent>();
        GetContainer().Bind<SocialChatBase>().AsSingle<LevelStartState>();
        GetContainer().BindSelf<ChatCommandRegistrar>();
        // Created here rather than resolved, so the instance bound in the container is the same
        // one kept in _genericObservable for RegisterEngines.
        _genericObservable = new GenericObservable();
        GetContainer().Bind<GenericObservable>().AsSingle<GenericObservable>(_genericObservable);
        GetContainer().Bind<IStatsService>().AsSingle<MatchStatsCollector>();
    }

    private void AddSceneComponent()
    {
        // Resolves through the SceneComponent binding, which BindGameplayServices maps to
        // DefaultSceneComponent; this is the last component added in SetupComponents.
        SceneComponent sceneComponent = GetContainer().Build<SceneComponent>();
        GetGuiEnginesRoot().AddComponent(sceneComponent);
    }
}
