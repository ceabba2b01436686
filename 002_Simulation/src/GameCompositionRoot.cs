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
        _factories.Add(GetContainer().Build<EngineFactory>());
        _factories.Add(GetContainer().Build<ViewFactory>());
    }

    protected override void InjectEngines()
    {
        var mapPingController = GetContainer().Inject(new MapPingController());
        GetEnginesRoot().AddEngine(mapPingController);

        var expiringObjectsEngine = GetContainer().Inject(new ExpiringObjectsEngine());
        GetEnginesRoot().AddEngine(expiringObjectsEngine);
        _factories.Add(expiringObjectsEngine);

        var pingEngine = GetContainer().Inject(new PingEngine());
        GetEnginesRoot().AddEngine(pingEngine);
        _factories.Add(pingEngine);

        var mapPingIndicatorEngine = GetContainer().Inject(new MapPingIndicatorEngine());
        GetEnginesRoot().AddEngine(mapPingIndicatorEngine);

        var pingIndicatorEngine = GetContainer().Inject(new PingIndicatorEngine());
        GetEnginesRoot().AddEngine(pingIndicatorEngine);
        _factories.Add(pingIndicatorEngine);

        var minimapPingController = GetContainer().Inject(new MinimapPingController());
        GetEnginesRoot().AddEngine(minimapPingController);
        _factories.Add(minimapPingController);

        var pingWheelEngine = GetContainer().Inject(new PingWheelEngine());
        GetEnginesRoot().AddEngine(pingWheelEngine);
        _factories.Add(pingWheelEngine);

        var pingSelectorController = GetContainer().Inject(new PingSelectorController());
        GetEnginesRoot().AddEngine(pingSelectorController);
        _factories.Add(pingSelectorController);

        var surrenderVoteController = GetContainer().Build<SurrenderVoteController>();
        GetEnginesRoot().AddComponent(surrenderVoteController);
        _factories.Add(surrenderVoteController);

        var fusionShieldEngine = GetContainer().Build<FusionShieldEngine>();
        GetEnginesRoot().AddEngine(fusionShieldEngine);
        _factories.Add(fusionShieldEngine);

        var backgroundEngine = GetContainer().Inject(new BackgroundEngine());
        _secondaryEnginesRoot.AddEngine(backgroundEngine);
        _factories.Add(backgroundEngine);

        GetEnginesRoot().AddEngine(GetContainer().Inject(new ShieldEngine()));

        _protoniumShieldEngine = GetContainer().Inject(new ProtoniumShieldEngine());
        GetEnginesRoot().AddEngine(_protoniumShieldEngine);
        _factories.Add(_protoniumShieldEngine);
        _frameworkEvents.AddFrameworkInitializationListener(_protoniumShieldEngine);
        _frameworkEvents.AddFrameworkDestructionListener(_protoniumShieldEngine);

        GetContainer().Inject(new HitSoundPlayer());

        var characterInputRelay = GetContainer().Build<CharacterInputRelay>();
        GetEnginesRoot().AddComponent(characterInputRelay);

        var cooldownTimer = GetContainer().Build<CooldownTimer>();
        GetEnginesRoot().AddComponent(cooldownTimer);
    }

    protected override void BuildManagers()
    {
        _gameObjectFactory.Build(ObfuscatedStrings.GetString(1517030223));

        _gameObjectFactory.Build(ObfuscatedStrings.GetString(1517030193));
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
