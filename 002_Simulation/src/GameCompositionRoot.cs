/// <summary>
/// Wires container bindings, engines and startup objects through the installer base's hooks.
/// BindServices and BindExtraServices register types, some as themselves and some behind an
/// interface or base type, with the pause menu bound as an instance that is already built.
/// PostBindings adds the two built factories to tickables. InjectEngines creates or injects engines
/// and components and adds them to the GUI engines root, or to enginesRoot for the background
/// engine, and many of them to tickables. It also keeps the protonium shield engine in a field and
/// subscribes it to framework initialization and destruction. BuildManagers creates two named game
/// objects, and BuildSingletons builds six of the bound services.
/// </summary>
internal sealed class GameCompositionRoot : GameInstallerBase
{
    private ProtoniumShieldEngine _protoniumShieldEngine;
    
    public GameCompositionRoot() {}

    protected override void BindServices()
    {
        GetContainer().Bind<IGuiScreen>().AsSingle(new PauseMenuComponent2(GetRegistry()));

        GetContainer().Bind<ITargetEventListener>().AsSingle<ToolTipController>();

        GetContainer().BindSelf<RespawnViewController>();

        GetContainer().BindSelf<SpectatorHintController>();

        GetContainer().BindSelf<HudNotificationController>();

        GetContainer().BindSelf<TeamBaseAudioPlayer>();

        GetContainer().BindSelf<SupernovaEffectSpawner>();

        GetContainer().BindSelf<BattleStatsPresenter2>();

        GetContainer().BindSelf<MatchStateService>();
        
        GetContainer().BindSelf<MachineModelLoader>();

        GetContainer().BindSelf<MachinePreviewFactory>();

        GetContainer().BindSelf<WeaponEffectsFactory>();

        GetContainer().BindSelf<CharacterDataLoader>();

        GetContainer().BindSelf<EngineFactory>();

        GetContainer().BindSelf<ViewFactory>();

        GetContainer().BindSelf<SurrenderVoteController>();

        GetContainer().BindSelf<GameTimerService>();

        GetContainer().BindSelf<GameEventHub>();

        GetContainer().BindSelf<InventoryService>();

        GetContainer().BindSelf<HealAssistBonusHandler>();

        GetContainer().Bind<CubeEditService>().AsSingle<LocalCubeEditService>();

        GetContainer().BindSelf<BattleStatsPresenter>();

        GetContainer().Bind<IStartupTask>().AsSingle<LobbyLoadingBootstrapper>();

        GetContainer().BindSelf<CharacterInputRelay>();

        GetContainer().BindSelf<CharacterInputComponent>();

        GetContainer().BindSelf<FloatEventSource>();

        GetContainer().BindSelf<PingBroadcaster>();

        GetContainer().BindSelf<PingEventSource>();

        GetContainer().BindSelf<SynchronizedGameObjectEvent>();
        GetContainer().BindSelf<TransformChangeEvent>();
        
        GetContainer().Bind<IBattleEventSource>().AsSingle<BattleEventSource>();

        GetContainer().Bind<SocialChatBase>().AsSingle<TeamBattleViewBase>();

        GetContainer().BindSelf<TeamBaseLowHealthAlert>();

        GetContainer().BindSelf<FusionShieldEngine>();
        
        GetContainer().Bind<CommandBatchFactory>().AsSingle<PooledCommandBatchFactory>();
    }

    protected override void BindExtraServices()
    {
        GetContainer().BindSelf<CubeDamageHandler>();
    }

    protected override void PostBindings()
    {
        tickables.Add(GetContainer().Build<EngineFactory>());
        tickables.Add(GetContainer().Build<ViewFactory>());
    }

    protected override void InjectEngines()
    {
        var mapPingController = GetContainer().Inject(new MapPingController());
        GetGuiEnginesRoot().AddEngine(mapPingController);

        var expiringObjectsEngine = GetContainer().Inject(new ExpiringObjectsEngine());
        GetGuiEnginesRoot().AddEngine(expiringObjectsEngine);
        tickables.Add(expiringObjectsEngine);

        var pingEngine = GetContainer().Inject(new PingEngine());
        GetGuiEnginesRoot().AddEngine(pingEngine);
        tickables.Add(pingEngine);

        var mapPingIndicatorEngine = GetContainer().Inject(new MapPingIndicatorEngine());
        GetGuiEnginesRoot().AddEngine(mapPingIndicatorEngine);

        var pingIndicatorEngine = GetContainer().Inject(new PingIndicatorEngine());
        GetGuiEnginesRoot().AddEngine(pingIndicatorEngine);
        tickables.Add(pingIndicatorEngine);

        var minimapPingController = GetContainer().Inject(new MinimapPingController());
        GetGuiEnginesRoot().AddEngine(minimapPingController);
        tickables.Add(minimapPingController);

        var pingWheelEngine = GetContainer().Inject(new PingWheelEngine());
        GetGuiEnginesRoot().AddEngine(pingWheelEngine);
        tickables.Add(pingWheelEngine);

        var pingSelectorController = GetContainer().Inject(new PingSelectorController());
        GetGuiEnginesRoot().AddEngine(pingSelectorController);
        tickables.Add(pingSelectorController);

        var surrenderVoteController = GetContainer().Build<SurrenderVoteController>();
        GetGuiEnginesRoot().AddComponent(surrenderVoteController);
        tickables.Add(surrenderVoteController);

        var fusionShieldEngine = GetContainer().Build<FusionShieldEngine>();
        GetGuiEnginesRoot().AddEngine(fusionShieldEngine);
        tickables.Add(fusionShieldEngine);

        var backgroundEngine = GetContainer().Inject(new BackgroundEngine());
        enginesRoot.AddEngine(backgroundEngine);
        tickables.Add(backgroundEngine);

        GetGuiEnginesRoot().AddEngine(GetContainer().Inject(new ShieldEngine()));

        _protoniumShieldEngine = GetContainer().Inject(new ProtoniumShieldEngine());
        GetGuiEnginesRoot().AddEngine(_protoniumShieldEngine);
        tickables.Add(_protoniumShieldEngine);
        contextNotifier.AddFrameworkInitializationListener(_protoniumShieldEngine);
        contextNotifier.AddFrameworkDestructionListener(_protoniumShieldEngine);

        GetContainer().Inject(new HitSoundPlayer());

        var characterInputRelay = GetContainer().Build<CharacterInputRelay>();
        GetGuiEnginesRoot().AddComponent(characterInputRelay);

        GetGuiEnginesRoot().AddComponent(GetContainer().Inject(new PlayerMovementInputEventContext()));

        var cooldownTimer = GetContainer().Build<CooldownTimer>();
        GetGuiEnginesRoot().AddComponent(cooldownTimer);
    }

    protected override void BuildManagers()
    {
        gameObjectFactory.Build(ObfuscatedStrings.GetString(1517030223));

        gameObjectFactory.Build(ObfuscatedStrings.GetString(1517030193));
    }

    protected override void BuildSingletons()
    {
        GetContainer().Build<TeamBaseAudioPlayer>();

        GetContainer().Build<MatchStateService>();

        GetContainer().Build<MachineModelLoader>();

        GetContainer().Build<HealAssistBonusHandler>();

        GetContainer().Build<InventoryService>();

        GetContainer().Build<TeamBaseLowHealthAlert>();
    }
}
