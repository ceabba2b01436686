using System;
using PlayMaker;
using PlayMaker.Tutorial;
using Svelto.Context;
using Svelto.Context.Legacy;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.IoC.Extensions.Context;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class TutorialSettingsData : ICompositionRoot, IUnityContextHierarchyChangedListener
{
    private IContainer m_container;
    private IGameObjectFactory m_gameObjectFactory;
    private SimulationTutorialController m_tutorialController;
    private IContextNotifer m_contextNotifier = new ContextNotifier();

    public TutorialSettingsData()
    {
        try
        {
            this.SetUpContainer();
            this.SetUpTutorial();
        }
        catch (Exception ex)
        {
            Utility.Console.LogException(ex);
        }
    }

    void ICompositionRoot.OnContextCreated(UnityContext context)
    {
        Transform root = context.transform;
        new GameObject(typeof(SimulationTutorialScreen).Name, typeof(SimulationTutorialScreen)).transform.parent = root;
        this.BuildTutorialStateMachine().transform.parent = root;
        foreach (MonoBehaviour behaviour in root.GetComponentsInChildren<MonoBehaviour>(true))
        {
            if (behaviour != null)
                ((IUnityContextHierarchyChangedListener) this).OnMonobehaviourAdded(behaviour);
        }
    }

    void IUnityContextHierarchyChangedListener.OnMonobehaviourAdded(MonoBehaviour behaviour)
    {
        this.m_container.Inject<MonoBehaviour>(behaviour);
    }

    void IUnityContextHierarchyChangedListener.OnMonobehaviourRemoved(MonoBehaviour behaviour)
    {
    }

    void ICompositionRoot.OnContextInitialized()
    {
        this.m_tutorialController.OnSetup();
        this.m_contextNotifier.NotifyFrameworkInitialized();
    }

    void ICompositionRoot.OnContextDestroyed()
    {
        this.m_tutorialController.OnShutdown();
        this.m_contextNotifier.NotifyFrameworkDeinitialized();
    }

    private void SetUpContainer()
    {
        this.m_container = new ContextContainer(this.m_contextNotifier);
        this.m_gameObjectFactory = new GameObjectFactory(this);
        Svelto.ECS.EnginesRoot enginesRoot = new Svelto.ECS.EnginesRoot();
        IContainer container = this.m_container;
        container.Bind<IGameObjectFactory>().AsSingle<IGameObjectFactory>(this.m_gameObjectFactory);
        container.Bind<Svelto.ECS.IEntityFactory>().AsSingle<Svelto.ECS.EnginesRoot>(enginesRoot);
        container.Bind<IServiceRequestFactory>().AsSingle<RelationRegistrar>();
        container.Bind<ShortCutService>().AsSingle<ScreenStateManager>();
        container.Bind<CommandBuilder>().AsSingle<CommandFactory>();
        container.Bind<InputMaskService>().AsSingle<InputMaskFilter>();
        container.Bind<PlayerTeamService>().AsSingle<ConnectionEventHandler2>();
        container.Bind<ISpawnPointProvider>().AsSingle<SpawnPointRotator>();
        container.Bind<PlayerRosterBuilder>().AsSingle<OfflinePlayerRosterBuilder>();
        container.BindSelf<PlayerSpawner2>();
        container.Bind<CubeLocationService>().AsSingle<TutorialCubeVerify>();
        container.Bind<CubeWorld>().AsSingle<CubeGrid>();
        container.Bind<IFsmRegistry>().AsSingle<FsmRegistry>();
        container.BindSelf<MachineEventRelay>();
        container.BindSelf<CounterMap>();
        container.BindSelf<TutorialEventHub>();
        container.BindSelf<GameObjectPool>();
        container.BindSelf<SpawnEffectHandler>();
        container.BindSelf<PlayMakerRequestRouter>();
        container.BindSelf<MessageDispatcher>();
        this.m_tutorialController = new SimulationTutorialController(new TutorialObservable());
        container.Bind<ITutorialStatus>().AsSingle<SimulationTutorialController>(this.m_tutorialController);
    }

    private void SetUpTutorial()
    {
        IContainer container = this.m_container;
        container.Build<ITutorialStatus>();
        container.Build<PlayMakerRequestRouter>().Initialize(this.m_tutorialController);
        container.Build<MessageDispatcher>().Subscribe(this.m_tutorialController);
        container.Build<SpawnEffectHandler>();
        container.Build<CubeLocationService>();
    }

    private GameObject BuildTutorialStateMachine()
    {
        ChangeToolModeNode changeToolMode = new ChangeToolModeNode();
        GameObject stateMachine = PlaymakerStateMachineIntegration.Build(
            new LaunchIntoTestModeNode(), new SpawnEnemyIntoTestModeNode(), new CheckTargetRobotDestroyedNode(),
            new SwitchIntoBuildModeNode(), changeToolMode, new FinishedReachedTutorialNode());
        changeToolMode.inputToolMode.Value = EditModeService.PlacementMode.Build;
        return stateMachine;
    }
}
