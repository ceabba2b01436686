using Object = UnityEngine.Object;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using PlayMaker.Tutorial;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GarageTutorialTests
{
    [Fact]
    public void TheGarageTutorialsStepsReachTheGarageThroughItsDispatcher()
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

    [Fact]
    public void ANewPlayersGarageTutorialStartsAndWaitsForTheCubeSelector()
    {
        GameServerStandIn.RegisterResponse(122, 0, new Dictionary<byte, object> { { 140, false }, { 141, false }, { 142, false } }, null);
        GameServerStandIn.RegisterResponse(63, 0, new Dictionary<byte, object> { { 71, System.DateTime.UtcNow.ToFileTimeUtc() } }, null);
        GameServerStandIn.RegisterResponse(2, 0, new Dictionary<byte, object> { { 1, new Dictionary<string, Hashtable> { { "1", new Hashtable() } } } }, null);
        TestHost.Start();
        Program.StartHost();
        try
        {
            SceneManager.LoadScene("EditorContext");
            PlayMakerFSM fsm = null;
            for (int frame = 0; frame < 10 && fsm == null; frame++)
            {
                EngineLoop.RunFrame();
                if (frame == 1)
                    TestHost.Build<ColorSelectionModel>().SetCubeType(new CubeTypeID(1));
                fsm = System.Array.Find(Object.FindObjectsOfType<PlayMakerFSM>(), machine => machine.name == nameof(PlayMakerFSM));
            }
            Assert.NotNull(fsm);
            for (int frame = 0; frame < 3; frame++)
                EngineLoop.RunFrame();
            Assert.Equal("CheckActiveScreensNode", fsm.ActiveStateName);
            Assert.False(fsm.Fsm.ActiveState.Actions[0].Finished);

            Rewired.ReInput.players.GetPlayer(0).SetButton(ObfuscatedStrings.GetString(1517086709), true);
            EngineLoop.RunFrame();
            Rewired.ReInput.players.GetPlayer(0).SetButton(ObfuscatedStrings.GetString(1517086709), false);
            EngineLoop.RunFrame();
            Assert.True(fsm.Fsm.ActiveState.Actions[0].Finished);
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
