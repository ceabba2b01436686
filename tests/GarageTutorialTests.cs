using Object = UnityEngine.Object;
using ExitGames.Client.Photon;
using PlayMaker.Tutorial;
using Svelto.IoC;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GarageTutorialTests
{
    [Fact]
    public void TheGarageTutorialsStepsReachTheGarageThroughItsDispatcher()
    {
        Program.StartHost();
        try
        {
            SceneManager.LoadScene("EditorContext");
            for (int frame = 0; frame < 3; frame++)
                EngineLoop.RunFrame();

            IContainer container = ((GameCompositionRoot3)typeof(UnityContext<GameCompositionRoot3>)
                .GetField("_applicationRoot", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .GetValue(Object.FindObjectOfType<EditorContext>())).GetContainer();

            bool finished = false;
            container.Build<MessageDispatcher>().Dispatch(() => finished = true, new ChangeToolModeNodeInputParameters(EditModeService.PlacementMode.Paint));
            Assert.True(finished);
            Assert.Equal(EditModeService.PlacementMode.Paint, container.Build<EditModeService>().GetCurrentMode());
        }
        finally
        {
            SceneObjects.Roots.ForEach(Object.Destroy);
            EngineLoop.RunFrame();
            EngineLoop.Reset();
            SceneManager.sceneLoader = null;
            SceneObjects.Roots.Clear();
            GameServerStandIn.Clear();
        }
    }
}
