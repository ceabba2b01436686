using ExitGames.Client.Photon;
using Mothership;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class OptionsTests
{
    static void CloseGarage()
    {
        SceneObjects.Roots.ForEach(Object.Destroy);
        EngineLoop.RunFrame();
        EngineLoop.Reset();
        SceneObjects.Roots.Clear();
    }

    // The settings job stops (README, "Jobs that stop"): nothing opens the settings screen, so the test shows it by hand.
    [Fact]
    public void AMasterVolumeIsAppliedToItsAudioGroupAndKeptAfterARestart()
    {
        try
        {
            TestHost.LoadScene("EditorContext");
            TestHost.Build<GameSessionState>().ShowScreen(GuiScreens.SettingsScreen);
            AudioSettingsView view = Object.FindObjectOfType<AudioSettingsView>();
            view.masterSlider.value = 0.25f;
            Assert.Equal(0.25f, Object.FindObjectOfType<AudioVolumeSetter>().musicGroupComp.Volume);
            CloseGarage();
            TestHost.LoadScene("EditorContext");
            Assert.Equal(0.25f, Object.FindObjectOfType<AudioVolumeSetter>().musicGroupComp.Volume);
            TestHost.Build<GameSessionState>().ShowScreen(GuiScreens.SettingsScreen);
            Assert.Equal(0.25f, Object.FindObjectOfType<AudioSettingsView>().masterSlider.value);
        }
        finally
        {
            CloseGarage();
            SceneManager.sceneLoader = null;
            GameServerStandIn.Clear();
            PlayerPrefs.DeleteAll();
        }
    }
}
