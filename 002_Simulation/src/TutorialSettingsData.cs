using System;
using PlayMaker;
using PlayMaker.Tutorial;
using Svelto.Context;
using Svelto.IoC;
using UnityEngine;

internal sealed class TutorialSettingsData : ICompositionRoot
{
    private readonly InstallerBase m_testMode = new GameInstaller2();
    private IContainer m_container;
    private SimulationTutorialController m_tutorialController;

    public TutorialSettingsData()
    {
        try
        {
            this.SetUpContainer();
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
        ((ICompositionRoot) this.m_testMode).OnContextCreated(context);
        this.SetUpTutorial(root);
    }

    void ICompositionRoot.OnContextInitialized()
    {
        this.m_tutorialController.OnSetup();
        ((ICompositionRoot) this.m_testMode).OnContextInitialized();
    }

    void ICompositionRoot.OnContextDestroyed()
    {
        this.m_tutorialController.OnShutdown();
        ((ICompositionRoot) this.m_testMode).OnContextDestroyed();
    }

    private void SetUpContainer()
    {
        this.m_container = this.m_testMode.GetContainer();
        IContainer container = this.m_container;
        container.BindSelf<PlayMakerRequestRouter>();
        container.BindSelf<MessageDispatcher>();
    }

    // The tutorial runs in the test mode's world: its state machine starts once the roster has built the robots that
    // the lobby named, so that its enemy can be spawned.
    private void SetUpTutorial(Transform root)
    {
        IContainer container = this.m_container;
        this.m_tutorialController = (SimulationTutorialController) container.Build<ITutorialStatus>();
        container.Build<PlayMakerRequestRouter>().Initialize(this.m_tutorialController);
        container.Build<MessageDispatcher>().Subscribe(this.m_tutorialController);
        container.Build<PlayerRosterBuilder>().AddStartedListener(() =>
        {
            GameObject stateMachine = this.BuildTutorialStateMachine();
            stateMachine.transform.parent = root;
            container.Inject(stateMachine.GetComponent<PlaymakerStateMachineIntegration>());
        });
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
