using System;
using Svelto.Context;
using Svelto.Context.Legacy;
using Svelto.ES.Legacy;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.IoC.Extensions.Context;
using Svelto.ServiceLayer;
using Svelto.Ticker;
using UnityEngine;

internal class GameCompositionRoot3 : ICompositionRoot, IUnityContextHierarchyChangedListener, IEntitySystemContext
{
    private IGameObjectFactory m_gameObjectFactory;
    private ITicker m_ticker;
    private LobbyStateWatcher m_lobbyStateWatcher;
    private FrameworkStateListener m_frameworkStateListener;
    private StartupErrorHandler m_startupErrorHandler;
    private GarageStartup m_garageStartup;
    private SocialNotifier m_socialNotifier;
    private InputCommandBinding m_inputCommandBinding;
    private IContainer m_container;
    private IEnginesRoot m_enginesRoot;
    private IContextNotifer m_contextNotifier = new ContextNotifier();

    public GameCompositionRoot3()
    {
        this.ResetStaticState();
        GC.Collect();
        GC.WaitForPendingFinalizers();
        try
        {
            new DeviceIdentity().SendMessage(DeviceIdentity.ConfigValue15);
            this.SetUpContainer();
            this.SetUpEngines();
        }
        catch (Exception ex)
        {
            ErrorReporter.Report(ObfuscatedStrings.GetString(1517029541), ex.Message, ex.StackTrace, null);
            Utility.Console.LogError(string.Concat(ObfuscatedStrings.GetString(1517029497), ex), true);
        }
    }

    void ICompositionRoot.OnContextCreated(UnityContext context)
    {
        Transform root = context.transform;
        foreach (MonoBehaviour behaviour in root.GetComponentsInChildren<MonoBehaviour>(true))
        {
            if (behaviour != null)
                ((IUnityContextHierarchyChangedListener) this).OnMonobehaviourAdded(behaviour);
        }
    }

    void IUnityContextHierarchyChangedListener.OnMonobehaviourAdded(MonoBehaviour behaviour)
    {
        if (behaviour is IComponent)
            ((IEntitySystemContext) this).AddComponent(behaviour as IComponent);
        else
            this.GetContainer().Inject<MonoBehaviour>(behaviour);
    }

    void IUnityContextHierarchyChangedListener.OnMonobehaviourRemoved(MonoBehaviour behaviour)
    {
        if (behaviour is IComponent)
            ((IEntitySystemContext) this).RemoveComponent(behaviour as IComponent);
    }

    void IEntitySystemContext.AddComponent(IComponent component)
    {
        this.GetContainer().Inject<IComponent>(component);
        this.GetEnginesRoot().AddComponent(component);
    }

    void IEntitySystemContext.RemoveComponent(IComponent component)
    {
        this.GetEnginesRoot().RemoveComponent(component);
    }

    void ICompositionRoot.OnContextInitialized()
    {
        Utility.Console.LogWarning(ObfuscatedStrings.GetString(1517029454));
        ErrorReporter2.Initialise(this.m_gameObjectFactory);
        GameObject canvasRoot = this.m_gameObjectFactory.Build(ObfuscatedStrings.GetString(1517029431)).transform.GetChild(0).gameObject;
        CanvasSetup canvasSetup = this.GetContainer().Inject(new CanvasSetup());
        canvasSetup.Setup(canvasRoot);
        GameObject hudRoot = this.m_gameObjectFactory.Build(ObfuscatedStrings.GetString(1517029415));
        HudCanvasSetup hudSetup = this.GetContainer().Inject(new HudCanvasSetup());
        hudSetup.Initialise(hudRoot);
        GameObject partyMenu = this.m_gameObjectFactory.Build(ObfuscatedStrings.GetString(1517029376));
        partyMenu.GetComponent<Robocraft.GUI.GenericPopupMenuView>().popupMenu = Robocraft.GUI.PopupMenuType.Party;
        PartyPopupMenuSetup partyMenuSetup = this.GetContainer().Inject(new PartyPopupMenuSetup());
        partyMenuSetup.Setup(partyMenu);
        GameObject friendMenu = this.m_gameObjectFactory.Build(ObfuscatedStrings.GetString(1517029376));
        friendMenu.GetComponent<Robocraft.GUI.GenericPopupMenuView>().popupMenu = Robocraft.GUI.PopupMenuType.Friend;
        this.GetContainer().Build<FriendActionsPresenter>().AttachView(friendMenu.GetComponent<Robocraft.GUI.GenericPopupMenuView>());
        this.m_contextNotifier.NotifyFrameworkInitialized();
        PlatformInfo platformInfo = (object) this.GetContainer().Build<WorldSwitchService>() as PlatformInfo;
        platformInfo.Initialise();
        TaskRunner.Instance.Run(this.StartTutorial());
    }

    private System.Collections.IEnumerator StartTutorial()
    {
        ITutorialStatus tutorial = this.GetContainer().Build<ITutorialStatus>();
        yield return tutorial.LoadClockAndSettings();
        if (tutorial.IsTutorialComplete())
            yield break;
        tutorial.OnSetup();
        GameObject stateMachine = PlaymakerStateMachineIntegration.Build(new PlayMaker.Tutorial.CheckActiveScreensNode());
        this.GetContainer().Inject(stateMachine.GetComponent<PlaymakerStateMachineIntegration>());
    }

    void ICompositionRoot.OnContextDestroyed()
    {
        this.m_contextNotifier.NotifyFrameworkDeinitialized();
        ErrorReporter2.Release();
    }

    public IContainer GetContainer()
    {
        return this.m_container;
    }

    private void SetContainer(IContainer container)
    {
        this.m_container = container;
    }

    public IEnginesRoot GetEnginesRoot()
    {
        return this.m_enginesRoot;
    }

    private void SetEnginesRoot(IEnginesRoot enginesRoot)
    {
        this.m_enginesRoot = enginesRoot;
    }

    private void SetUpContainer()
    {
        this.SetContainer(new ContextContainer(this.m_contextNotifier));
        this.m_ticker = new TickerProxy();
        Svelto.ECS.EnginesRoot enginesRoot = new Svelto.ECS.EnginesRoot();
        this.m_gameObjectFactory = new GameObjectFactory(this);
        IContainer container = this.GetContainer();
        container.Bind<IEntitySystemContext>().AsSingle<GameCompositionRoot3>(this);
        container.Bind<IMonoBehaviourFactory>().AsSingle<MonoBehaviourFactory>(new MonoBehaviourFactory(this));
        container.Bind<IGameObjectFactory>().AsSingle<IGameObjectFactory>(this.m_gameObjectFactory);
        container.Bind<ITicker>().AsSingle<ITicker>(this.m_ticker);
        container.Bind<IContextNotifer>().AsSingle<IContextNotifer>(this.m_contextNotifier);
        container.Bind<ConfigProvider>().AsSingle<CubeTypeRepository>();
        container.Bind<IGenericListEntryFactory>().AsSingle<GenericListEntryFactory>();
        container.Bind<GuiComponentFactory>().AsSingle<DefaultGuiComponentFactory>();
        container.BindSelf<ClanViewRegistrar>();
        container.BindSelf<FriendListRegistrar>();
        container.BindSelf<ClanMemberContextMenu>();
        container.Bind<IClanRefresher>().AsSingle<ClanInfoRefreshTicker>();
        container.BindSelf<FriendActionsPresenter>();
        container.BindSelf<SocialEventDispatcher>();
        container.BindSelf<PartyPopupMenu>();
        container.BindSelf<ClanViewErrorHandler>();
        container.BindSelf<ClanSearchViewController>();
        container.BindSelf<YourClanViewBuilder>();
        container.BindSelf<ClanMemberListBuilder>();
        container.BindSelf<ClanInvitesPresenter>();
        container.BindSelf<ClanListPresenter>();
        container.BindSelf<ActionBroadcaster>();
        container.BindSelf<ClanSeasonRewardScreenPresenter>();
        container.Bind<ICubeFactory>().AsSingle<CubeFactory>();
        container.Bind<GameConfiguration>().AsSingle<CubeFactory>();
        container.Bind<BlockPool>().AsSingle<CubeManager>();
        container.Bind<CubeWorld>().AsSingle<CubeGrid>();
        container.Bind<CommandBuilder>().AsSingle<CommandFactory>();
        container.Bind<ColorSelectionModel>().AsSingle<CubeSelectionModel>();
        container.Bind<IPurchaseFlow>().AsSingle<PurchaseFlow>();
        container.Bind<CameraRig>().AsSingle<CubeInventory>();
        container.BindSelf<CubeInventory>();
        container.Bind<ICubeDataSource>().AsSingle<CubeRecycleCache>();
        container.Bind<ICubeRarityProvider>().AsSingle<CubeCatalog>();
        container.BindSelf<CubeCatalog>();
        container.Bind<ICubeRarityCache>().AsSingle<CubeRarityCache>();
        container.Bind<ICubeStorage>().AsSingle<CubeStorage>();
        container.Bind<IFrameworkDestructionHook>().AsSingle<AudioVolumeController>();
        container.Bind<WorldSwitchService>().AsSingle<PlatformInfo>();
        container.Bind<PauseStateService>().AsSingle<BoolFlagListener>();
        container.Bind<GameStateService>().AsSingle<SharedUIntValue>();
        container.Bind<ThresholdProvider>().AsSingle<UintMapService>();
        container.Bind<PlaybackService>().AsSingle<CounterService>();
        container.Bind<IDamageReceiver>().AsSingle<RaceProgressTracker>();
        container.Bind<IConfigProvider>().AsSingle<DefaultConfigProvider>();
        container.BindSelf<IStateMachine>();
        container.Bind<ISoundEffectPlayer>().AsSingle<SoundEffectPlayer>();
        TutorialObservable tutorialObservable = new TutorialObservable();
        InvalidPlacementObservable invalidPlacementObservable = new InvalidPlacementObservable();
        BuildModeShortcutHintsObserveable shortcutHintsObservable = new BuildModeShortcutHintsObserveable();
        container.Bind<ITutorialStatus>().AsSingle<TutorialScreenController>(new TutorialScreenController(tutorialObservable, shortcutHintsObservable));
        container.Bind<CubeLocationService>().AsSingle<TutorialCubeVerify>();
        container.BindSelf<PlayMakerRequestRouter>();
        container.BindSelf<MessageDispatcher>();
        SocialEventBindings socialEventObservable = new SocialEventBindings();
        SocialEventListener socialEventListener = new SocialEventListener(socialEventObservable);
        container.Bind<ClanQueryService>().AsSingle<StateProvider>(new StateProvider(socialEventListener));
        container.Bind<CaptureEventBroker>().AsSingle<ChatEventProvider>(new ChatEventProvider(new ChatEventRouter(new ChatEventBindings())));
        container.Bind<ServiceContainer>().AsSingle<RequestRelationFactory>();
        DependencyMappings dependencyMappings = new DependencyMappings();
        LobbyEventListener lobbyEventListener = new LobbyEventListener(dependencyMappings);
        container.Bind<IListenerFactory>().AsSingle<ListenerFactory>(new ListenerFactory(lobbyEventListener));
        container.Bind<ConfigService>().AsSingle<DefaultConfigService>();
        ComponentRegistrationModule registrationModule = new ComponentRegistrationModule();
        IServiceContext serviceContext = new IServiceContext(registrationModule);
        container.Bind<BrawlModelProvider>().AsSingle<HandlerFactory>(new HandlerFactory(serviceContext));
        container.Bind<ServiceFactory>().AsSingle<DefaultServiceFactory>();
        container.Bind<IGameServiceFactory>().AsSingle<GameServiceFactory>();
        SignalObservable signalObservable = new SignalObservable();
        SignalObserver signalObserver = new SignalObserver(signalObservable);
        container.Bind<ISignalHandler>().AsSingle<SignalHandler>(new SignalHandler(signalObserver));
        container.Bind<ServiceDispatcher>().AsSingle<ServiceRelationRegistry>();
        container.Bind<IRobotShop>().AsSingle<RobotShopController>();
        container.Bind<SocialChatBase>().AsSingle<FreeModeOnStart>();
        container.BindSelf<ChatCommandRegistrar>();
        container.BindSelf<ChatService>();
        ChatChannelRegistry chatChannels = new ChatChannelRegistry();
        container.Bind<ChatChannelRegistry>().AsSingle<ChatChannelRegistry>(chatChannels);
        container.Bind<ChatChannelManager>().AsSingle<ChatChannelManager>(chatChannels);
        container.Bind<IFsmRegistry>().AsSingle<FsmRegistry>();
        InvalidPlacementObserver invalidPlacementObserver = new InvalidPlacementObserver(invalidPlacementObservable);
        container.Bind<PopupMessagePresenter>().AsSingle<PopupMessagePresenter>(new PopupMessagePresenter(invalidPlacementObserver, new TutorialMessageObserver(tutorialObservable)));
        container.Bind<BuildModeShortcutHintsPresenter>().AsSingle<BuildModeShortcutHintsPresenter>(new BuildModeShortcutHintsPresenter(new BuildModeShortcutHintsObserver(shortcutHintsObservable)));
        container.BindSelf<CubeHighlightService>();
        container.Bind<IRobotShop>().AsSingle<RobotShopController>();
        container.Bind<GameSessionState>().AsSingle<ScreenStateManager>();
        container.Bind<ShortCutService>().AsSingle<ScreenStateManager>();
        container.Bind<SessionData>().AsSingle<SessionDataStore>();
        container.Bind<PlayerTeamService>().AsSingle<ConnectionEventHandler2>();
        container.Bind<FrameTimer>().AsSingle<ReadyListener>();
        container.Bind<LobbyViewBase>().AsSingle<LobbyPlayerListAtlas>();
        container.Bind<Svelto.ECS.IEnginesRoot>().AsSingle<Svelto.ECS.EnginesRoot>(enginesRoot);
        container.Bind<Svelto.ECS.IEntityFactory>().AsSingle<Svelto.ECS.EnginesRoot>(enginesRoot);
        container.BindSelf<PlayerStatsService>();
        container.BindSelf<GenericPopUpScreen>();
        container.BindSelf<MessageBusFactory>();
        container.BindSelf<NotificationService>();
        container.Bind<FriendsServiceBase>().AsSingle<ConfirmPopupPresenter>();
        container.BindSelf<CubeInventory2>();
        container.BindSelf<CubeInventory3>();
        container.BindSelf<CubeCategoryService>();
        container.BindSelf<WeaponOrderTracker>();
        container.BindSelf<GarageService>();
        container.BindSelf<RobotSlotService>();
        container.BindSelf<GarageSlotsLogic>();
        container.BindSelf<MothershipSessionController>();
        container.BindSelf<CubeTypeRepository>();
        container.BindSelf<EntryDirectory>();
        container.BindSelf<AlertDispatcher>();
        container.BindSelf<GridHighlightService>();
        container.BindSelf<GridMover>();
        container.BindSelf<BlockRules>();
        container.BindSelf<BuildCursorComponent>();
        container.BindSelf<TutorialBayService>();
        container.BindSelf<CharacterInputComponent2>();
        container.BindSelf<PreGameValidator>();
        container.BindSelf<CubeSelectorScreen>();
        container.BindSelf<Mothership.CubeSelectionPresenter>();
        container.BindSelf<GhostCubeProvider>();
        container.BindSelf<CubePlacementHelper>();
        container.BindSelf<SelectionService>();
        container.BindSelf<PremiumBonusController>();
        container.BindSelf<Mothership.Forge.CubeForgePresenter>();
        container.BindSelf<SalvageCrateController>();
        container.BindSelf<StatsScreen>();
        container.BindSelf<InventoryScreen>();
        container.BindSelf<ClanScreenPresenter>();
        container.BindSelf<TierService>();
        container.BindSelf<CubeDepotService>();
        container.BindSelf<PromoCodeItemsAwardedPresenter>();
        container.BindSelf<IProgressStore>();
        container.BindSelf<CpuPowerGaugeController>();
        container.BindSelf<PowerBarPresenter>();
        container.BindSelf<SettingsScreenPresenter>();
        container.BindSelf<VisibilityState>();
        container.BindSelf<AvatarVisibilityController>();
        container.BindSelf<IFrameworkLifecycle>();
        container.BindSelf<OptionsScreen>();
        container.BindSelf<CreditsScreen>();
        container.BindSelf<DevMessagePresenter>();
        container.BindSelf<ControlsScreenPresenter>();
        container.BindSelf<BattleQueueTicker>();
        container.BindSelf<ProfileStore>();
        container.BindSelf<OrderedSelection>();
        container.BindSelf<DeferredDataLoader>();
        container.BindSelf<AutoSaveTicker>();
        container.BindSelf<RobotControlSettingsPresenter>();
        container.BindSelf<PaintScreen>();
        container.BindSelf<RobotNameService>();
        container.BindSelf<BuildModeComponent>();
        container.BindSelf<EffectPrefabCatalog>();
        container.BindSelf<EnterPlanetDialoguePresenter>();
        container.BindSelf<GarageScreen>();
        container.BindSelf<PlatformInfo>();
        container.BindSelf<SessionInfoHolder>();
        container.BindSelf<ElapsedSecondsTicker>();
        container.BindSelf<CountdownTimer4>();
        container.BindSelf<PlayerNameService>();
        container.BindSelf<RemoteFlag>();
        container.BindSelf<ChatCommandHandler>();
        container.BindSelf<MessageQueueService>();
        container.BindSelf<FriendInviteService>();
        container.BindSelf<FrameworkStateListener>();
        container.BindSelf<PremiumTimeManager>();
        container.BindSelf<PremiumTimeObserver>();
        container.BindSelf<PremiumExpiredObserver>();
        container.BindSelf<InterfaceBlurController>();
        container.BindSelf<PartyAlertPresenter>();
        container.BindSelf<RetryPromptPresenter>();
        container.BindSelf<AudioVolumeSettings>();
        container.BindSelf<AudioSettings>();
        container.BindSelf<LegacyPlayerChecker>();
        container.BindSelf<TextNormalizer>();
        container.BindSelf<LanguageService>();
        container.BindSelf<LanguageSync>();
        container.BindSelf<InfoDialogueScreen>();
        container.BindSelf<SlotThumbnailTracker>();
        container.BindSelf<RobotShopController>();
        container.BindSelf<ShopScreenComponent>();
        container.BindSelf<GarageInputComponent>();
        container.BindSelf<CoroutineRunner>();
        container.BindSelf<GarageStartup>();
        container.BindSelf<EventHub>();
        container.BindSelf<LoadingIndicator>();
        container.BindSelf<GarageThumbnailLoader>();
        container.BindSelf<ThumbnailService>();
        container.BindSelf<RobotUploadPresenter>();
        container.BindSelf<RatingPopupPresenter>();
        container.BindSelf<MachineLoadController>();
        container.BindSelf<StructureConnectivity>();
        container.BindSelf<CubeColorManager>();
        container.BindSelf<CubeCountService>();
        container.BindSelf<FloatEventBroadcaster>();
        container.BindSelf<NormalAvailability>();
        container.BindSelf<SuddenDeathAvailability>();
        container.BindSelf<PlayerLevelGate>();
        container.BindSelf<PitAvailability>();
        container.BindSelf<TeamDeathMatchAvailability>();
        container.BindSelf<ICodeValidator>();
        container.BindSelf<EnterCodeScreenController>();
        container.BindSelf<GameObjectPool>();
        container.BindSelf<CubeLockStore>();
        container.Bind<azd>().AsSingle<CubeLockStore>();
        container.BindSelf<FrameworkBootstrap>();
        container.BindSelf<BuildModeProvider>();
        container.BindSelf<MapService>();
        container.BindSelf<RegionService>();
        container.BindSelf<TutorialBayService>();
        container.BindSelf<GameModeSelector>();
        container.BindSelf<LeagueScreenPresenter>();
        container.BindSelf<LeagueRewardsPresenter>();
        container.BindSelf<ClanCreateScreen>();
        container.BindSelf<AudioEventPoster>();
        container.Bind<CollisionResolver>().AsSingle<CollisionResolver>();
        container.BindSelf<WorldSwitchCategoryLogger>();
        container.BindSelf<UniqueCountTracker>();
        container.BindSelf<ChatLogService>();
        container.BindSelf<DiagnosticsLogger>();
        container.BindSelf<LobbyStateWatcher>();
        container.BindSelf<ISessionContext>();
        container.BindSelf<LocalPlayerAvatarController>();
        container.BindSelf<ProfileScreen>();
        container.BindSelf<PartyService>();
        container.Bind<IMessageHandler>().ToFactory<PartyIconMediator>(new MultiProvider<PartyIconMediator>());
        container.BindSelf<PartyInvitationPresenter>();
        container.BindSelf<ScreenTicker>();
        container.BindSelf<PartyInviteService>();
        container.BindSelf<AchievementService>();
        container.BindSelf<ReviewRequestPresenter>();
        container.BindSelf<StatUpdateCommand>();
        container.BindSelf<PlayerProgressSource>();
        container.BindSelf<PaintToolController>();
        container.BindSelf<EditModeService>();
        container.BindSelf<BrushService>();
        container.BindSelf<PaintHistoryService>();
        container.BindSelf<PaintFillPropagator>();
        container.BindSelf<CubeRotationService>();
        container.BindSelf<WeaponOrderManager>();
        container.BindSelf<WeaponListService>();
        container.BindSelf<WeaponReorderPresenter>();
        container.BindSelf<BundleAwardPresenter>();
        container.BindSelf<EditingInputHandler>();
        container.BindSelf<OverlayFactory>();
        container.BindSelf<OverlayService>();
        container.BindSelf<EditingInputPromptHandler>();
        container.BindSelf<AvatarMapProvider>();
        container.BindSelf<AvatarImageLoader>();
        container.BindSelf<MatchmakingController>();
        container.BindSelf<LoadingScreenPresenter>();
        container.BindSelf<EventRelay>();
        container.BindSelf<LobbyService>();
        container.Bind<avc>().AsSingle<LobbyService>();
        container.BindSelf<BrawlService>();
        container.BindSelf<BrawlButtonPresenter>();
        container.BindSelf<BrawlDetailsScreen>();
        this.BindPlacementServices(invalidPlacementObservable);
        container.BindSelf<ConnectionStateService>();
        container.Bind<IEventDispatcher>().AsSingle<INetworkEvents>();
        container.BindSelf<NetworkConnection>();
        container.BindSelf<ConnectionMonitor>();
    }

    public virtual void BindPlacementServices(InvalidPlacementObservable invalidPlacementObservable)
    {
        IContainer container = this.GetContainer();
        container.Bind<IPlacementRule>().AsSingle<PlacementRuleBase2>(new PlacementRuleBase2(invalidPlacementObservable));
        container.BindSelf<PlacementValidator>();
        container.Bind<IServiceRequestFactory>().AsSingle<RelationRegistrar>();
        container.Bind<IGuiScreen>().AsSingle<PauseMenuScreen>();
        container.Bind<PlacementRuleBase>().AsSingle<DefaultPlacementRule>();
        container.Bind<CubeFilterBase>().AsSingle<CubeVisibilityFilter>();
        container.Bind<InputMaskService>().AsSingle<InputMaskFilter>();
        container.Bind<ITopBar>().AsSingle<TopBarController>(new TopBarController());
        container.Bind<IScreenBehaviour>().AsSingle<TestModeScreen>(new TestModeScreen());
    }

    public virtual void BuildPlacementServices()
    {
        this.GetContainer().Build<PlacementValidator>();
    }

    private void SetUpEngines()
    {
        this.SetEnginesRoot(new EnginesRoot());
        IContainer container = this.GetContainer();
        IPurchaseFlow purchaseFlow = container.Build<IPurchaseFlow>();
        GameSessionState sessionState = container.Build<GameSessionState>();
        ScreenTicker screenTicker = container.Build<ScreenTicker>();
        this.m_ticker.Add(screenTicker);
        sessionState.RegisterScreens(new IGuiScreenView[]
        {
            (object) container.Build<IGuiScreen>() as IGuiScreenView,
            container.Build<CubeSelectorScreen>(),
            container.Build<SettingsScreenPresenter>(),
            container.Build<ControlsScreenPresenter>(),
            container.Build<BuildModeComponent>(),
            container.Build<PaintScreen>(),
            container.Build<ShopScreenComponent>(),
            container.Build<GarageScreen>(),
            container.Build<EnterPlanetDialoguePresenter>(),
            (object) container.Build<IScreenBehaviour>() as IGuiScreenView,
            (object) container.Build<ITopBar>() as IGuiScreenView,
            container.Build<InfoDialogueScreen>(),
            container.Build<EnterCodeScreenController>(),
            container.Build<LeagueScreenPresenter>(),
            container.Build<LeagueRewardsPresenter>(),
            container.Build<ClanCreateScreen>(),
            container.Build<PaintHistoryService>(),
            container.Build<WeaponReorderPresenter>(),
            container.Build<BundleAwardPresenter>(),
            container.Build<OptionsScreen>(),
            container.Build<StatsScreen>(),
            container.Build<InventoryScreen>(),
            container.Build<PromoCodeItemsAwardedPresenter>(),
            container.Build<GenericPopUpScreen>(),
            (object) container.Build<ITutorialStatus>() as IGuiScreenView,
            container.Build<ISessionContext>(),
            container.Build<ProfileScreen>(),
            container.Build<CreditsScreen>(),
            screenTicker,
            container.Build<BrawlDetailsScreen>(),
            container.Build<LobbyService>()
        });
        sessionState.RegisterScreens(new IGuiScreenView[] { container.Build<PremiumBonusController>(), container.Build<Mothership.Forge.CubeForgePresenter>() });
        KeyPressNotifier keyboardHandler = container.Inject(new KeyPressNotifier());
        InputDispatcher inputDispatcher = container.Inject(new InputDispatcher());
        PurchaseInputHandler purchaseHandler = container.Inject(new PurchaseInputHandler(purchaseFlow));
        ComponentDispatchEngine dispatchEngine = new ComponentDispatchEngine(container.Build<VisibilityState>(), new IInputHandler2[] { purchaseHandler, new MouseInputHandler(), inputDispatcher, keyboardHandler });
        this.GetEnginesRoot().AddEngine(dispatchEngine);
        this.m_ticker.Add(dispatchEngine);
        this.GetEnginesRoot().AddEngine(new PlatformInfoEngine(container.Build<PlatformInfo>()));
        ShortcutInputTicker shortcutTicker = container.Inject(new ShortcutInputTicker(sessionState));
        this.m_ticker.Add(shortcutTicker);
        this.m_ticker.Add(container.Build<BattleQueueTicker>());
        this.m_ticker.Add(container.Build<PremiumTimeManager>());
        this.m_ticker.Add(container.Build<RetryPromptPresenter>());
        this.m_ticker.Add(container.Build<ControlsScreenPresenter>());
        this.m_ticker.Add(container.Build<CollisionResolver>());
        this.m_ticker.Add(container.Build<WeaponReorderPresenter>());
        this.m_ticker.Add(container.Build<AutoSaveTicker>());
        this.m_ticker.Add(container.Build<DeferredDataLoader>());
        this.m_ticker.Add(container.Build<GarageSlotsLogic>());
        this.m_ticker.Add(container.Build<IClanRefresher>());
        GameModeLauncher gameModeLauncher = new GameModeLauncher(container.Build<CommandBuilder>(), sessionState, container.Build<NormalAvailability>(), container.Build<SuddenDeathAvailability>(), container.Build<PitAvailability>(), container.Build<PlayerLevelGate>(), container.Build<TeamDeathMatchAvailability>(), container.Build<GameModeSelector>());
        this.GetEnginesRoot().AddComponent(gameModeLauncher);
        this.GetEnginesRoot().AddComponent(container.Build<CharacterInputComponent2>());
        this.GetEnginesRoot().AddComponent(container.Build<BuildModeProvider>());
        this.GetEnginesRoot().AddComponent(container.Build<TutorialBayService>());
        this.GetEnginesRoot().AddComponent(container.Build<BuildCursorComponent>());
        this.GetEnginesRoot().AddComponent(container.Build<PaintToolController>());
        this.GetEnginesRoot().AddComponent(container.Build<EditModeService>());
        this.GetEnginesRoot().AddComponent(container.Build<GarageInputComponent>());
        this.GetEnginesRoot().AddComponent(container.Build<EditingInputHandler>());
        this.GetEnginesRoot().AddComponent(container.Build<EditingInputPromptHandler>());
        this.BuildServices();
    }

    private void BuildServices()
    {
        IContainer container = this.GetContainer();
        container.Inject(new StartupTracker());
        container.Build<WorldSwitchCategoryLogger>();
        container.Build<UniqueCountTracker>();
        container.Build<DiagnosticsLogger>();
        container.Build<CubeColorManager>();
        container.Build<LanguageSync>();
        container.Build<FrameworkBootstrap>();
        this.BuildPlacementServices();
        container.Build<ClanViewRegistrar>();
        container.Build<FriendListRegistrar>();
        container.Build<ClanSearchViewController>();
        container.Build<YourClanViewBuilder>();
        container.Build<ClanInvitesPresenter>();
        this.m_startupErrorHandler = container.Inject(new StartupErrorHandler());
        this.m_contextNotifier.AddFrameworkInitializationListener(this.m_startupErrorHandler);
        this.m_contextNotifier.AddFrameworkDestructionListener(this.m_startupErrorHandler);
        this.m_lobbyStateWatcher = container.Inject(new LobbyStateWatcher());
        this.m_contextNotifier.AddFrameworkDestructionListener(this.m_lobbyStateWatcher);
        this.m_frameworkStateListener = container.Inject(new FrameworkStateListener());
        this.m_contextNotifier.AddFrameworkDestructionListener(this.m_frameworkStateListener);
        new GarageController(container);
        this.m_garageStartup = container.Inject(new GarageStartup());
        this.m_socialNotifier = container.Inject(new SocialNotifier());
        this.m_inputCommandBinding = container.Inject(new InputCommandBinding());
        this.m_ticker.Add(container.Build<ConnectionMonitor>());
        this.m_ticker.Add(container.Inject(new IdleQuitTicker()));
        container.Build<DevMessagePresenter>();
        container.Build<PartyAlertPresenter>();
        TutorialController tutorial = (TutorialController) container.Build<ITutorialStatus>();
        container.Build<PlayMakerRequestRouter>().Initialize(tutorial);
        container.Build<PlayMakerRequestRouter>().Initialize(container.Build<SalvageCrateController>());
        container.Build<MessageDispatcher>().Subscribe(tutorial);
        container.Build<MessageDispatcher>().Subscribe(container.Build<SalvageCrateController>());
    }

    public string FormatTimestamp(DateTime timestamp)
    {
        return timestamp.ToString(ObfuscatedStrings.GetString(1517030379));
    }

    private void ResetStaticState()
    {
        ServiceHub.ResetAll();
        CacheHub.ClearCache();
        GlobalEventHub.ResetBus();
        GameServices.Shutdown();
        NetworkSession.Reset();
    }
}
