/// <summary>
/// Wires up the battle scene's dependency container. BindServices and BindExtraServices register
/// types, either as themselves or behind an interface or base class, and the later overrides
/// resolve or inject instances from those bindings. InjectEngines creates the ping and indicator
/// engines, fills their dependencies and registers each with the GUI engines root; most of them are
/// also added to tickables so they receive per-frame updates. Components such as
/// SurrenderVoteController, CharacterInputRelay and CooldownTimer are built from the container and
/// handed to the same root, where engines that accept them receive them.
/// </summary>
internal sealed class GameInstaller : GameInstallerBase
{
	protected override void BindServices()
	{
		// PauseMenuComponent2 is constructed here with the registry and bound as the single
		// IGuiScreen instance, unlike the type-only bindings that follow.
		this.GetContainer().Bind<IGuiScreen>().AsSingle<PauseMenuComponent2>(new PauseMenuComponent2(this.GetRegistry()));
		this.GetContainer().Bind<CubeEditService>().AsSingle<BattleCubeEditService>();
		this.GetContainer().BindSelf<BattleStatsPresenter>();
		this.GetContainer().Bind<ITargetEventListener>().AsSingle<EmptyFrameworkInitializer>();
		this.GetContainer().BindSelf<BattleStatsPresenter2>();
		this.GetContainer().BindSelf<SpectatorHintController>();
		this.GetContainer().BindSelf<RespawnViewController>();
		this.GetContainer().BindSelf<BattleSessionObserver>();
		this.GetContainer().BindSelf<SurrenderVoteController>();
		this.GetContainer().BindSelf<GameTimerService>();
		this.GetContainer().BindSelf<InventoryService>();
		this.GetContainer().BindSelf<HealAssistBonusHandler>();
		this.GetContainer().Bind<IStartupTask>().AsSingle<LobbyLoadingBootstrapper>();
		this.GetContainer().BindSelf<CharacterInputRelay>();
		this.GetContainer().BindSelf<CharacterInputComponent>();
		this.GetContainer().BindSelf<FloatEventSource>();
		this.GetContainer().BindSelf<PingBroadcaster>();
		this.GetContainer().BindSelf<PingEventSource>();
		this.GetContainer().BindSelf<SynchronizedGameObjectEvent>();
		this.GetContainer().BindSelf<TransformChangeEvent>();
		this.GetContainer().Bind<IOverclockLevelPresenter>().AsSingle<OverclockLevelPresenter>();
		this.GetContainer().Bind<SocialChatBase>().AsSingle<TeamBattleViewBase>();
		this.GetContainer().BindSelf<TeamDeathmatchStatsPresenter>();
	}

	protected override void BindExtraServices()
	{
		this.GetContainer().BindSelf<CubeDamageHandler>();
	}

	protected override void PostBindings()
	{
		// BattleSessionObserver is resolved once all bindings exist and is added to tickables so
		// it is updated each frame.
		this.tickables.Add(this.GetContainer().Build<BattleSessionObserver>());
	}

	protected override void InjectEngines()
	{
		// Engines are created with new and then passed through Inject, so their [Inject] members
		// are filled before AddEngine receives them.
		MapPingController mapPingController = this.GetContainer().Inject(new MapPingController());
		this.GetGuiEnginesRoot().AddEngine(mapPingController);
		ExpiringObjectsEngine expiringObjectsEngine = this.GetContainer().Inject(new ExpiringObjectsEngine());
		this.GetGuiEnginesRoot().AddEngine(expiringObjectsEngine);
		this.tickables.Add(expiringObjectsEngine);
		PingEngine pingEngine = this.GetContainer().Inject(new PingEngine());
		this.GetGuiEnginesRoot().AddEngine(pingEngine);
		this.tickables.Add(pingEngine);
		MapPingIndicatorEngine mapPingIndicatorEngine = this.GetContainer().Inject(new MapPingIndicatorEngine());
		this.GetGuiEnginesRoot().AddEngine(mapPingIndicatorEngine);
		// PingIndicatorEngine sizes its ring buffers only when it receives a CooldownTimer
		// component, and that timer is added at the end of this method.
		PingIndicatorEngine pingIndicatorEngine = this.GetContainer().Inject(new PingIndicatorEngine());
		this.GetGuiEnginesRoot().AddEngine(pingIndicatorEngine);
		this.tickables.Add(pingIndicatorEngine);
		MinimapPingController minimapPingController = this.GetContainer().Inject(new MinimapPingController());
		this.GetGuiEnginesRoot().AddEngine(minimapPingController);
		this.tickables.Add(minimapPingController);
		PingWheelEngine pingWheelEngine = this.GetContainer().Inject(new PingWheelEngine());
		this.GetGuiEnginesRoot().AddEngine(pingWheelEngine);
		this.tickables.Add(pingWheelEngine);
		PingSelectorController pingSelectorController = this.GetContainer().Inject(new PingSelectorController());
		this.GetGuiEnginesRoot().AddEngine(pingSelectorController);
		this.tickables.Add(pingSelectorController);
		SurrenderVoteController surrenderVoteController = this.GetContainer().Build<SurrenderVoteController>();
		this.GetGuiEnginesRoot().AddComponent(surrenderVoteController);
		this.tickables.Add(surrenderVoteController);
		this.GetContainer().Inject(new ErrorCodeProvider());
		CharacterInputRelay characterInputRelay = this.GetContainer().Build<CharacterInputRelay>();
		this.GetGuiEnginesRoot().AddComponent(characterInputRelay);
		this.GetGuiEnginesRoot().AddComponent(this.GetContainer().Inject(new PlayerMovementInputEventContext()));
		CooldownTimer cooldownTimer = this.GetContainer().Build<CooldownTimer>();
		this.GetGuiEnginesRoot().AddComponent(cooldownTimer);
	}

	protected override void BuildManagers()
	{
		// Builds two objects from the game object factory, using the names returned for these
		// keys.
		this.gameObjectFactory.Build(ObfuscatedStrings.GetString(1517030106));
		this.gameObjectFactory.Build(ObfuscatedStrings.GetString(1517030164));
	}

	protected override void BuildSingletons()
	{
		// Resolves both services now so that their setup runs during installation; the returned
		// instances are not kept here.
		this.GetContainer().Build<InventoryService>();
		this.GetContainer().Build<HealAssistBonusHandler>();
	}
}
