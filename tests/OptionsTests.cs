using ExitGames.Client.Photon;
using System.Collections.Generic;
using SocialServiceLayer.Photon;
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

    [Fact]
    public void AVolumeChangedOnTheSettingsScreenIsAppliedToItsAudioGroupAndKeptAfterARestart()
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

    [Fact]
    public void APartyInvitePlaysItsPendingSound()
    {
        string social = ObfuscatedStrings.GetString(1517151164);
        string sound = AudioFabricEvent.Name(AudioFabricGameEvents.GUI_Party_Request_Pending);
        try
        {
            TestHost.LoadScene("EditorContext");
            Assert.DoesNotContain(Fabric.EventManager.Instance.PostedEvents, posted => posted.EventName == sound);
            var invite = new Dictionary<byte, object>
            {
                { (byte)SocialParameterCode.InviterName, "leader" }, { (byte)SocialParameterCode.UseCustomAvatar, false }, { (byte)SocialParameterCode.AvatarId, 0 }
            };
            Assert.Equal(1, GameServerStandIn.SendEvent(social, new EventData { Code = (byte)SocialEventCode.PlatoonInviteReceived, Parameters = invite }));
            for (int frame = 0; frame < 3; frame++)
                EngineLoop.RunFrame();
            Assert.Contains(Fabric.EventManager.Instance.PostedEvents, posted => posted.EventName == sound);
        }
        finally
        {
            CloseGarage();
            SceneManager.sceneLoader = null;
            GameServerStandIn.Clear();
        }
    }
}
