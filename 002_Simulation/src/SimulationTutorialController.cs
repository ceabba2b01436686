/*
 * Drives the simulation tutorial screen and answers tutorial sequence steps. Injected services
 * supply players, spawn points, machines and a machine event relay. After injection, a relay pair
 * whose second value is 0 sets a flag, which the destroyed-target data request reports. Node step
 * handlers log progress, complete the tutorial or spawn every other player's machine as an AI at
 * its team's next spawn point. Screen members act on the screen stored by OnScreenShown, and
 * OnSetup registers it with Stage and then hides it.
 */
using System;
using System.Collections.Generic;
using Authentication;
using UnityEngine;
using PlayMaker;
using PlayMaker.Tutorial;
using Svelto.Context;
using Svelto.ES.Legacy;
using Svelto.IoC;

internal sealed class SimulationTutorialController : TutorialController, IWaitForFrameworkDestruction, IComponent, IInjectionListener, IGuiScreenView
{
    private SimulationTutorialScreen m_simTutorialScreen = null;
    /// <summary>
    /// Set once a linked pair arrives with a second value of 0 and never cleared afterwards.
    /// </summary>
    private bool m_isTargetRobotDestroyed = false;

    public SimulationTutorialController(TutorialObservable a_observable) : base(a_observable)
    {
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        // TutorialEventHub is an injected property, so the subscription waits for this callback.
        TutorialEventHub.AddOnPairLinked((int a_first, int a_second) =>
        {
            if (a_second == 0)
            {
                m_isTargetRobotDestroyed = true;
            }
        });
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        // Drops the screen reference, so HasScreen reports false once the framework is gone.
        m_simTutorialScreen = null;
    }

    [Inject]
    internal PlayerTeamService PlayerDataSource { get; set; }

    [Inject]
    internal ISpawnPointProvider SpawningPointLookup { private get; set; }

    [Inject]
    internal PlayerRosterBuilder RobotLookup { private get; set; }

    [Inject]
    internal MachineEventRelay TutorialEventHub { private get; set; }

    public GuiScreens GetScreenType()
    {
        return GuiScreens.SimulationTutorialScreen;
    }

    public TopBarStyle GetTopBarStyle()
    {
        return TopBarStyle.OffScreen;
    }

    public ShortCutMode GetShortCutMode()
    {
        return ShortCutMode.OnlyEsc;
    }

    public bool ClickingElsewhereClosesMe()
    {
        return false;
    }

    public bool IsFullScreen()
    {
        return false;
    }

    public void SetBusy(bool i_enable)
    {
    }

    public bool IsClosable()
    {
        return true;
    }

    public bool HasScreen()
    {
        return m_simTutorialScreen != null;
    }

    public ScreenLayer GetLayer()
    {
        return ScreenLayer.Default;
    }

    protected override void RegisterRequests(Action<Type, Action<PlayMaker.IPlayMakerDataRequest>> addSequenceStep)
    {
        addSequenceStep(typeof(CheckTargetRobotDestroyedRequest), HandleGetTargetRobotDestroyed);
    }

    /// <summary>
    /// Each node parameter type gets one handler. Most only log, while the finish and spawn types
    /// run commands.
    /// </summary>
    protected override void RegisterNodes(Action<Action<PlayMakerCommandContext>, Type> addNodeStepCallback)
    {
        addNodeStepCallback(LogTestModeLaunch, typeof(LaunchIntoTestModeNodeInputParameters));
        addNodeStepCallback((PlayMakerCommandContext x) => Utility.Console.Log(ObfuscatedStrings.GetString(1517143086)), typeof(SwitchIntoBuildModeNodeInputParameters));
        addNodeStepCallback(LogToolModeChange, typeof(ChangeToolModeNodeInputParameters));
        addNodeStepCallback(CompleteTutorial, typeof(FinishedReachedTutorialNodeInputParameters));
        addNodeStepCallback(SpawnEnemies, typeof(SpawnEnemyIntoTestModeNodeParameters));
    }

    public override void PrepareRequest()
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517143334));
    }

    public override void FinishRequest()
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517143248));
    }

    public void LogTestModeLaunch(PlayMakerCommandContext input)
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517143175));
    }

    public void CompleteTutorial(PlayMakerCommandContext input)
    {
        UiRoot.Build<SimulationTutorialCompleteCommand>().Execute();
    }

    public void LogToolModeChange(PlayMakerCommandContext input)
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517143910));
    }

    /// <summary>
    /// Spawns an AI copy of each listed player's machine, except the signed-in user's. The spawn
    /// point is the next one for that player's team, and the snapshot built here supplies the
    /// vehicle and respawn ids for the command.
    /// </summary>
    private void SpawnEnemies(PlayMakerCommandContext input)
    {
        List<PlayerDataDependency> players = PlayerDataSource.GetPlayerDataList();
        for (int i = 0; i < players.Count; i++)
        {
            PlayerDataDependency player = players[i];
            // Comparing names with the signed-in user skips the local player.
            if (player.PlayerName != User.Instance().Username)
            {
                SpawningPoint spawningPoint = SpawningPointLookup.GetNextSpawnPoint(player.TeamId);
                MachineState machine = RobotLookup.GetPlayer(player.PlayerName);
                // Needs at least one piece; the rigidbody of piece 0 supplies the centre of mass.
                Vector3 centerOfMass = machine.Pieces[0].Rigidbody.worldCenterOfMass;
                TransformSnapshot2 snapshot = new TransformSnapshot2(100, player.TeamId, spawningPoint.transform.position, spawningPoint.transform.rotation, player.PlayerName, 0, centerOfMass);
                SpawnAiMachineCommand command = UiRoot.Build<SpawnAiMachineCommand>();
                command.Setup(snapshot.vehicleId, snapshot.respawnId, player.PlayerName, machine, spawningPoint);
                command.Execute();
            }
        }
    }

    private void HandleGetTargetRobotDestroyed(IPlayMakerDataRequest a_request)
    {
        // Results are assigned before Execute, so the request reads the flag as it is now.
        a_request.AssignResults<CheckTargetRobotDestroyedRequestReturn>(new CheckTargetRobotDestroyedRequestReturn(m_isTargetRobotDestroyed));
        a_request.Execute();
    }

    public override void OnScreenShown(TutorialScreenBase screen)
    {
        // A screen of another type stores null.
        m_simTutorialScreen = screen as SimulationTutorialScreen;
    }

    public override bool IsActive()
    {
        // Needs OnScreenShown to have stored a screen first.
        return m_simTutorialScreen.IsActive();
    }

    public override void OnShutdown()
    {
        Stage.UnregisterScreen(GuiScreens.SimulationTutorialScreen);
    }

    public override void OnSetup()
    {
        Stage.RegisterScreen(GuiScreens.SimulationTutorialScreen);
        // Registering and then hiding makes the screen start out hidden.
        m_simTutorialScreen.HideScreen();
    }

    /// <summary>
    /// Always reports Opened, whatever state the screen was in.
    /// </summary>
    public ScreenOpenResult Show()
    {
        m_simTutorialScreen.Show();
        return ScreenOpenResult.Opened;
    }

    public bool Hide()
    {
        m_simTutorialScreen.HideScreen();
        return true;
    }
}
