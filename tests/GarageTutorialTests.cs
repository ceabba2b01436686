using Object = UnityEngine.Object;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using PlayMaker.Tutorial;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GarageTutorialTests
{
    // The tutorial's state machine stops before its tool-mode step (below), so the test dispatches that node's message as
    // the machine would: the rule is that the garage's dispatcher hands it to the edit mode and reports it done.
    [Fact]
    public void ATutorialNodesToolModeMessageSwitchesTheGaragesEditMode()
    {
        TestHost.Start();
        try
        {
            TestHost.LoadScene("EditorContext");
            var container = TestHost.Container();

            bool finished = false;
            container.Build<MessageDispatcher>().Dispatch(() => finished = true, new ChangeToolModeNodeInputParameters(EditModeService.PlacementMode.Paint));
            Assert.True(finished);
            Assert.Equal(EditModeService.PlacementMode.Paint, container.Build<EditModeService>().GetCurrentMode());
        }
        finally
        {
            SceneObjects.Roots.ForEach(Object.Destroy);
            EngineLoop.RunFrame();
            TestHost.Stop();
        }
    }

    // A new player's garage tutorial waits for the player to open the cube selector; its next step, selecting the tutorial's
    // cube (before build mode, whose CPU gauge reads the selected cube), is issued by no node, so the machine stops there.
    [Fact]
    public void ANewPlayersGarageTutorialWaitsForTheCubeSelectorAndStopsBeforeSelectingItsCube()
    {
        GameServerStandIn.RegisterResponse(122, 0, new Dictionary<byte, object> { { 140, false }, { 141, false }, { 142, false } }, null);
        GameServerStandIn.RegisterResponse(63, 0, new Dictionary<byte, object> { { 71, System.DateTime.UtcNow.ToFileTimeUtc() } }, null);
        GameServerStandIn.RegisterResponse(2, 0, new Dictionary<byte, object> { { 1, new Dictionary<string, Hashtable> { { "1", new Hashtable() } } } }, null);
        System.IO.StringWriter output = TestHost.Start();
        Program.StartHost();
        try
        {
            SceneManager.LoadScene("EditorContext");
            PlayMakerFSM fsm = null;
            for (int frame = 0; frame < 10 && fsm == null; frame++)
            {
                EngineLoop.RunFrame();
                fsm = System.Array.Find(Object.FindObjectsOfType<PlayMakerFSM>(), machine => machine.name == nameof(PlayMakerFSM));
            }
            Assert.NotNull(fsm);
            for (int frame = 0; frame < 3; frame++)
                EngineLoop.RunFrame();
            Assert.Equal("CheckActiveScreensNode", fsm.ActiveStateName);
            Assert.False(fsm.Fsm.ActiveState.Actions[0].Finished);

            TestHost.PressButton(1517086709);
            EngineLoop.RunFrame();
            Assert.True(fsm.Fsm.ActiveState.Actions[0].Finished);
            Assert.Equal("CheckActiveScreensNode", fsm.ActiveStateName);
            Assert.DoesNotContain("KeyNotFoundException", output.ToString());
        }
        finally
        {
            SceneObjects.Roots.ForEach(Object.Destroy);
            EngineLoop.RunFrame();
            TestHost.Stop();
            GameStaticState.IsTrainingMode = GameStaticState.IsOfflineMode = GameStaticState.IsBetaBuild = null;
        }
    }
}
