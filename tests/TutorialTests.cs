using System.Reflection;
using ExitGames.Client.Photon;
using Svelto.IoC;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    [Fact]
    public void TheBattleTutorialRunsItsStepsAndCompletesWhenTheTargetRobotIsDestroyed()
    {
        GameStaticState.IsTutorialCompleted = null;
        TestHost.Start();
        try
        {
            TestHost.LoadScene("EditorContextTutorial");
            UnityContext context = Object.FindObjectOfType<EditorContextTutorial>();
            PlayMakerFSM fsm = Object.FindObjectOfType<PlayMakerFSM>();
            Assert.Equal("CheckTargetRobotDestroyedNode", fsm.ActiveStateName);
            EngineLoop.RunFrame();
            Assert.Equal("CheckTargetRobotDestroyedNode", fsm.ActiveStateName);
            Assert.Null(GameStaticState.IsTutorialCompleted);

            object root = context.GetType().BaseType.GetField("_applicationRoot", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(context);
            var container = (IContainer)typeof(TutorialSettingsData).GetField("m_container", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(root);
            var shot = new WeaponTargetState { targetType = Simulation.Hardware.Weapons.TargetType.Player, isLocked = true, primaryIndex = 0, secondaryIndex = 1 };
            container.Build<CounterMap>().Add(0, 0);
            container.Build<MachineEventRelay>().HandleShot(ref shot);
            EngineLoop.RunFrame();

            Assert.Equal("FinishedReachedTutorialNode", fsm.ActiveStateName);
            Assert.True(GameStaticState.IsTutorialCompleted);
        }
        finally
        {
            TestHost.Stop();
            GameStaticState.IsTutorialCompleted = null;
        }
    }
}
