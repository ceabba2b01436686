using System;
using System.Collections.Generic;
using Svelto.Context;
using Svelto.Context.Legacy;
using Svelto.ES.Legacy;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.IoC.Extensions.Context;
using Svelto.Ticker;
using UnityEngine;

internal abstract class InstallerBase : ICompositionRoot, IUnityContextHierarchyChangedListener, IEntitySystemContext
{
	protected readonly List<object> tickables = new List<object>();
	protected readonly Svelto.ECS.EnginesRoot enginesRoot = new Svelto.ECS.EnginesRoot();
	protected readonly IContextNotifer contextNotifier = new ContextNotifier();
	protected readonly StunnedMachineObservable nodeRegistry = new StunnedMachineObservable();
	protected IGameObjectFactory gameObjectFactory;
	protected GameSessionState guiManager;
	protected GameLauncher gameLauncher;
	protected ServiceWiring serviceWiring;

	IContainer _container;
	IEnginesRoot _guiEnginesRoot;
	ITicker _ticker;
	UnityContext _context;
	bool _viewsAdded;

	protected InstallerBase()
	{
		_container = new ContextContainer(contextNotifier);
		_guiEnginesRoot = new EnginesRoot();
		_ticker = new TickerProxy();
		gameObjectFactory = new GameObjectFactory(this);

		_container.Bind<IEntitySystemContext>().AsSingle<InstallerBase>(this);
		_container.Bind<IMonoBehaviourFactory>().AsSingle<MonoBehaviourFactory>(new MonoBehaviourFactory(this));
		_container.Bind<IGameObjectFactory>().AsSingle<IGameObjectFactory>(gameObjectFactory);
		_container.Bind<ITicker>().AsSingle<ITicker>(_ticker);
		_container.Bind<IContextNotifer>().AsSingle<IContextNotifer>(contextNotifier);
		_container.Bind<IEnginesRoot>().AsSingle<IEnginesRoot>(_guiEnginesRoot);
		_container.Bind<Svelto.ECS.IEnginesRoot>().AsSingle<Svelto.ECS.EnginesRoot>(enginesRoot);
		_container.Bind<Svelto.ECS.IEntityFactory>().AsSingle<Svelto.ECS.EnginesRoot>(enginesRoot);
		_container.Bind<StunnedMachineObservable>().AsSingle<StunnedMachineObservable>(nodeRegistry);
		_container.Bind<GameSessionState>().AsSingle<ScreenStateManager>();
		_container.Bind<ShortCutService>().AsSingle<ScreenStateManager>();
		_container.Bind<ConfigService>().AsSingle<DefaultConfigService>();
		_container.Bind<ConfigProvider>().AsSingle<CubeTypeRepository>();
		_container.Bind<GameConfiguration>().AsSingle<SimulationCubeFactory>();
		_container.Bind<IPurchaseFlow>().AsSingle<PurchaseFlow>();
		_container.Bind<CommandBuilder>().AsSingle<CommandFactory>();
		_container.Bind<NetworkEventDispatcher>().AsSingle<NetworkEventRouter>();
		_container.Bind<CooldownTimer>().AsSingle<TrackingSettings>();
		_container.Bind<PauseStateService>().AsSingle<TimeScaleController>();
		_container.Bind<IModeListener>().AsSingle<ModeListener>();
		_container.Bind<IBattleModeSource>().AsSingle<BattleModeListener>();
		_container.Bind<IOverclockerView>().AsSingle<OverclockerView>();
		_container.BindSelf<PlayerRosterBuilder>();
		_container.BindSelf<ReadyGate>();
		_container.BindSelf<GameOutcome>();
		_container.BindSelf<TargetHandlerRegistry>();
		_container.BindSelf<TargetLinkIndex>();
		_container.BindSelf<TutorialEventHub>();
		_container.BindSelf<MachineEventRelay>();
		_container.BindSelf<CounterMap>();
		_container.BindSelf<CubeStatistics>();
		_container.BindSelf<CubeDestructionNotifier>();
		_container.BindSelf<TargetRegistry>();
		_container.BindSelf<TargetHealthTracker>();
		_container.BindSelf<RigidbodyLocator>();
		_container.BindSelf<MachineFireController>();
		_container.BindSelf<ProjectileDispatcher>();
		_container.BindSelf<PlayerSpawner2>();
		MachineStunnedObservable stunnedMachines = new MachineStunnedObservable();
		_container.Bind<MachineStunnedObservable>().AsSingle<MachineStunnedObservable>(stunnedMachines);
		_container.Bind<ActionRegistry>().AsSingle<ActionRegistry>(new ActionRegistry(stunnedMachines));
		_container.Bind<IBotRegistrar>().AsSingle<BotRegistrar>();
		_container.Bind<ClanQueryService>().AsSingle<StateProvider>(new StateProvider(new SocialEventListener(new SocialEventBindings())));
		_container.Bind<ServiceContainer>().AsSingle<RequestRelationFactory>();
		_container.BindSelf<MessageBus>();
		_container.BindSelf<TargetingService>();
		_container.Bind<IPlayerValidator>().AsSingle<PlayerValidator>();
		_container.BindSelf<ActiveTargetChecker>();
		_container.BindSelf<TargetHandlerRegistry2>();
		_container.Bind<IDamageReceiver>().AsSingle<RaceProgressTracker>();
		IntObservable3 becameInvisible = new IntObservable3();
		IntObservable2 becameVisible = new IntObservable2();
		_container.Bind<IntObservable3>().AsSingle<IntObservable3>(becameInvisible);
		_container.Bind<IntObservable2>().AsSingle<IntObservable2>(becameVisible);
		_container.Bind<PlayerCountObserver>().AsSingle<PlayerCountObserver>(new PlayerCountObserver(becameInvisible));
		_container.Bind<IntraNamespaceIntObserver>().AsSingle<IntraNamespaceIntObserver>(new IntraNamespaceIntObserver(becameVisible));
		_container.BindSelf<EnemyRadarNotifier>();
		_container.BindSelf<RadarTracker>();
		_container.BindSelf<RadarDetectionTracker>();
		_container.BindSelf<PlayerRadarPresenter>();
		_container.BindSelf<NameRegistry>();
		_container.BindSelf<ShieldEntityFactory>();
		_container.BindSelf<bya>();
		_container.BindSelf<LocatorController>();
		_container.BindSelf<EmpTargetingLocatorPool>();
	}

	void ICompositionRoot.OnContextCreated(UnityContext contextHolder)
	{
		_context = contextHolder;
		guiManager = _container.Build<GameSessionState>();

		StartInstall();
	}

	void ICompositionRoot.OnContextInitialized()
	{
		contextNotifier.NotifyFrameworkInitialized();
	}

	void ICompositionRoot.OnContextDestroyed()
	{
		OnTeardown();

		contextNotifier.NotifyFrameworkDeinitialized();

		for (int i = 0; i < tickables.Count; i++)
		{
			if (tickables[i] is ITickableBase)
				_ticker.Remove(tickables[i] as ITickableBase);
		}
	}

	void IUnityContextHierarchyChangedListener.OnMonobehaviourAdded(MonoBehaviour behaviour)
	{
		if (behaviour is IComponent)
			((IEntitySystemContext) this).AddComponent(behaviour as IComponent);
		else
			_container.Inject<MonoBehaviour>(behaviour);
	}

	void IUnityContextHierarchyChangedListener.OnMonobehaviourRemoved(MonoBehaviour behaviour)
	{
		if (behaviour is IComponent)
			((IEntitySystemContext) this).RemoveComponent(behaviour as IComponent);
	}

	void IEntitySystemContext.AddComponent(IComponent component)
	{
		_container.Inject<IComponent>(component);
		_guiEnginesRoot.AddComponent(component);
	}

	void IEntitySystemContext.RemoveComponent(IComponent component)
	{
		_guiEnginesRoot.RemoveComponent(component);
	}

	protected virtual void StartInstall()
	{
		try
		{
			Bind();
			BindSecondaryServices();
			LoadCubeCatalogue();
			AddFrameworkObjects();
			AddEngines();
			SetupComponents();
			RegisterEngines();
			SetupViews();
			BuildStartupObjects();
			_container.Build<CubeStatistics>();
			_container.Build<RadarDetectionTracker>();
			tickables.Add(_container.Build<RadarTracker>());
			tickables.Add(_container.Inject(new ShortcutInputTicker(guiManager)));
			ComponentDispatchEngine characterInput = new ComponentDispatchEngine(_container.Build<VisibilityState>(), _container.Inject(new CharacterInputDispatcher()));
			_guiEnginesRoot.AddEngine(characterInput);
			tickables.Add(characterInput);
			IntObservable4 playerShooting = new IntObservable4();
			FireInputEngine fireInputEngine = _container.Inject(new FireInputEngine(playerShooting, new IntraNamespaceBoolObserver(new FlagObservable())));
			enginesRoot.AddEngine(fireInputEngine);
			tickables.Add(fireInputEngine);
			enginesRoot.AddEngine(_container.Inject(new WeaponStatsSyncEngine()));
			ObserverHost weaponFired = new ObserverHost();
			WeaponCooldownEngine weaponCooldownEngine = _container.Inject(new WeaponCooldownEngine(weaponFired, new IntObservable6(), new IntObserver3(playerShooting), new IntegerObserver2(new IntEventChannel())));
			enginesRoot.AddEngine(weaponCooldownEngine);
			tickables.Add(weaponCooldownEngine);
			enginesRoot.AddEngine(_container.Inject(new RemoteLocatorSpawnEngine(new RemoteLocatorObserver(_container.Build<bya>()))));
			EmpStunEngine2 empStunEngine2 = _container.Inject(new EmpStunEngine2());
			enginesRoot.AddEngine(empStunEngine2);
			tickables.Add(empStunEngine2);

			for (int i = 0; i < tickables.Count; i++)
			{
				if (tickables[i] is ITickableBase)
					_ticker.Add(tickables[i] as ITickableBase);
			}

			OnInstallComplete();
		}
		catch (Exception ex)
		{
			Utility.Console.LogError(ex.ToString(), true);
		}
	}

	void LoadCubeCatalogue()
	{
		_container.Build<Svelto.ServiceLayer.IServiceRequestFactory>().Create<CubeInfoRequest>()
			.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<Svelto.DataStructures.ReadOnlyDictionary<CubeTypeID, BuildableItemData>>(
				cubes => ((CubeTypeRepository)_container.Build<ConfigProvider>()).SetCubeData(cubes), ErrorReporter2.ShowError))
			.Execute();
	}

	public virtual void Bind() { }
	public virtual void BindSecondaryServices() { }
	public virtual void AddFrameworkObjects() { }
	public virtual void AddEngines() { }
	public virtual void SetupComponents() { }
	public virtual void RegisterEngines() { }

	public virtual void SetupViews()
	{
		if (_viewsAdded || _context == null)
			return;

		_viewsAdded = true;

		foreach (MonoBehaviour behaviour in _context.transform.GetComponentsInChildren<MonoBehaviour>(true))
		{
			if (behaviour != null && behaviour != _context)
				((IUnityContextHierarchyChangedListener) this).OnMonobehaviourAdded(behaviour);
		}
	}

	public virtual void BuildStartupObjects() { }

	protected virtual void OnInstallComplete() { }
	protected virtual void OnTeardown() { }

	public IContainer GetContainer()
	{
		return _container;
	}

	public IEnginesRoot GetGuiEnginesRoot()
	{
		return _guiEnginesRoot;
	}

}
