using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SessionTests : IDisposable
{
    readonly StringWriter _output = TestHost.Start();

    public void Dispose()
    {
        TestHost.Stop();
        GameStaticState.ItemDefinitionsById = null;
        GameStaticState.ActiveProfile = null;
        GameStaticState.RoomPropertyCache = null;
        GameStaticState.NetworkClock = null;
        GameStaticState.PrimaryCache = null;
        GameStaticState.FusionTowerCache = null;
        GameStaticState.OverclockerLevels = null;
        GameStaticState.SceneRegistry = null;
        GameStaticState.WeaponStatsById = null;
    }

    static Login.Login LoadLoginScene()
    {
        Program.StartHost();
        SceneManager.LoadScene("Login");
        EngineLoop.RunFrame();
        return UnityEngine.Object.FindObjectOfType<Login.Login>();
    }

    [Fact]
    public void TheLoginSceneFallsBackFromSteamToTheEmailFormAndReportsWhereTheHiddenKeyStopsSignIn()
    {
        Login.Login login = LoadLoginScene();
        Assert.True(login.LoginPanel.gameObject.activeSelf);
        Assert.False(login.SteamLogin.SteamLoginPanel.gameObject.activeSelf);

        login.Username.value = "pilot@example.com";
        login.Password.value = "secret";
        login.LoginPanel.GetComponentInChildren<UIButton>().OnClick();

        Assert.True(login.LoginPanel.gameObject.activeSelf);
        Assert.True(login.ErrorLabel.gameObject.activeSelf);
        Assert.Contains("RoboAuthService", login.ErrorLabel.text);
    }

    [Fact]
    public void AfterSignInTheEmailCaptureDialogRefusesAnInvalidAddressAndSubmitsAValidOne()
    {
        Login.Login login = LoadLoginScene();
        login.OnSteamLoginSuccess(new Dictionary<string, object>());
        Login.EmailCaptureDialog dialog = login.EmailCapture.CaptureEmailDialog;
        Assert.True(dialog.gameObject.activeSelf);

        dialog.EmailAddress.value = "not an address";
        dialog.Submit.OnClick();
        Assert.True(dialog.EmailAddressMessage.enabled);
        Assert.Equal(Localization.Get("Email_Validation_Failure"), dialog.EmailAddressMessage.text);
        Assert.DoesNotContain("api/update_current", _output.ToString());

        dialog.EmailAddress.value = "mail pilot@example.com now";
        dialog.Submit.OnClick();
        Assert.True(dialog.EmailAddressMessage.enabled);
        Assert.DoesNotContain("api/update_current", _output.ToString());

        dialog.EmailAddress.value = "pilot@example.com";
        dialog.Submit.OnClick();
        Assert.False(dialog.EmailAddressMessage.enabled);
        Assert.Contains("Web API (api/update_current) PATCH request", _output.ToString());
    }

    [Fact]
    public void RetryAgainOnTheInventorysErrorDialogueClosesItAndSendsTheRequestAgain()
    {
        Program.RunScene(new[] { "EditorContext" }, 3);
        GenericErrorDialogue dialogue = UnityEngine.Object.FindObjectsOfType<GenericErrorDialogue>().First(d => d.graphicHolder.activeSelf && d.bodyText.text == ObfuscatedStrings.GetString(1517126027));
        Assert.Equal(StringTableBase<StringTable>.Instance.GetString("RETRY_AGAIN"), dialogue.okButtonText.text);

        typeof(GenericErrorDialogueButton).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialogue.okButton, null);
        Assert.False(dialogue.graphicHolder.activeSelf);
        EngineLoop.RunFrame();
        EngineLoop.RunFrame();
        Assert.Equal(2, GameServerStandIn.ReceivedRequests("EventBus").Count(request => request.OperationCode == 16));
    }

    [Fact]
    public void SignInPutsANewUserInAnAbGroupAndStoresIt()
    {
        PlayerPrefs.DeleteAll();
        LoadLoginScene().OnSteamLoginSuccess(new Dictionary<string, object>());
        Assert.InRange(PlayerPrefs.GetInt("abTestGroup", -1), 1, 4);
        Assert.Contains("AB Group = " + PlayerPrefs.GetInt("abTestGroup"), _output.ToString());
    }

    [Fact]
    public void SkippingTheEmailCaptureStartsThePreload()
    {
        Login.Login login = LoadLoginScene();
        login.OnSteamLoginSuccess(new Dictionary<string, object>());
        login.EmailCapture.CaptureEmailDialog.Skip.OnClick();

        Assert.Contains("Starting Pre-Install...", _output.ToString());
        Assert.True(login.loadingScreen.gameObject.activeSelf);
        Assert.Equal(StringTableBase<StringTable>.Instance.GetString("progress_message_2a"), login.loadingScreen.text);
    }

    [Fact]
    public void ServedDeveloperMessageAndMaintenanceEventsReachTheGarage()
    {
        Program.StartHost();
        SceneManager.LoadScene("EditorContext");
        DevMessageView view = UnityEngine.Object.FindObjectOfType<DevMessageView>();
        for (int i = 0; i < 3; i++)
            EngineLoop.RunFrame();

        GameServerStandIn.SendEvent("EventBus", new EventData { Code = 1, Parameters = new Dictionary<byte, object> { { 2, "hello pilots" } } });
        GameServerStandIn.SendEvent("EventBus", new EventData { Code = 3, Parameters = new Dictionary<byte, object> { { 19, "10 minutes" } } });
        ((IEventBus)ServiceHub.GetInstance().GetBus()).Service();

        Assert.Equal("hello pilots", view.messageLabel.text);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<GenericErrorDialogue>(), d => d.graphicHolder.activeSelf && d.bodyText.text == "10 minutes");
    }

    static void LoadGarage()
    {
        Program.StartHost();
        SceneManager.LoadScene("EditorContext");
        for (int i = 0; i < 3; i++)
            EngineLoop.RunFrame();
    }

    [Fact]
    public void ServedDuplicateLoginAndBanEventsShowTheirDialoguesWhoseButtonQuits()
    {
        LoadGarage();
        GameServerStandIn.SendEvent("EventBus", new EventData { Code = 0, Parameters = new Dictionary<byte, object>() });
        GameServerStandIn.SendEvent("EventBus", new EventData { Code = 7, Parameters = new Dictionary<byte, object>() });
        ((IEventBus)ServiceHub.GetInstance().GetBus()).Service();

        GenericErrorDialogue[] shown = UnityEngine.Object.FindObjectsOfType<GenericErrorDialogue>().Where(d => d.graphicHolder.activeSelf).ToArray();
        Assert.Contains(shown, d => d.bodyText.text == StringTableBase<StringTable>.Instance.GetString("strDuplicateLogin"));
        GenericErrorDialogue ban = shown.First(d => d.bodyText.text == StringTableBase<StringTable>.Instance.GetString("strBanned"));
        typeof(GenericErrorDialogueButton).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ban.okButton, null);
        Assert.True(Application.QuitRequested);
    }

    [Fact]
    public void AnIdlePlayerIsQuitWhenAQuitIsRequested()
    {
        string quitRequest = ObfuscatedStrings.GetString(1517054320);
        LoadGarage();
        Assert.False(Application.QuitRequested);
        File.WriteAllText(quitRequest, string.Empty);
        try
        {
            EngineLoop.DeltaTime = 1f;
            for (int i = 0; i < 190; i++)
                EngineLoop.RunFrame();
        }
        finally
        {
            File.Delete(quitRequest);
        }
        Assert.True(Application.QuitRequested);
    }

    static string Key(int id)
    {
        return ObfuscatedStrings.GetString(id);
    }

    static Hashtable Keys(params int[] ids)
    {
        Hashtable table = new Hashtable();
        foreach (int id in ids)
            table[Key(id)] = 1;
        return table;
    }

    // Each preload request's answer, in the shape its own parse reads.
    static void ServePreload()
    {
        var empty = new Dictionary<string, Hashtable>();
        GameServerStandIn.RegisterResponse(2, 0, new Dictionary<byte, object> { { 1, new Dictionary<string, Hashtable> { { "1", new Hashtable() } } } }, null);
        GameServerStandIn.RegisterResponse((byte)WebServicesOperationCode.GetSpecialItemList, 0, new Dictionary<byte, object> { { 1, empty } }, null);
        GameServerStandIn.RegisterResponse(5, 0, new Dictionary<byte, object> { { 1, new Dictionary<string, Hashtable> { { Key(1517127231), Keys(1517127211, 1517127192, 1517127171) } } } }, null);
        GameServerStandIn.RegisterResponse(10, 0, new Dictionary<byte, object>(), null);
        GameServerStandIn.RegisterResponse((byte)WebServicesOperationCode.GetDefaultColorPalette, 0, new Dictionary<byte, object> { { 1, new byte[4] } }, null);
        GameServerStandIn.RegisterResponse((byte)WebServicesOperationCode.GetGameClientSettings, 0, new Dictionary<byte, object> { { 1, 1f }, { 2, 1 }, { 3, 1f }, { 4, 1f }, { 5, 1 } }, null);
        GameServerStandIn.RegisterResponse(92, 0, new Dictionary<byte, object> { { 110, new Hashtable { { Key(1517129908), new int[0] }, { Key(1517129887), 1f }, { Key(1517129858), 1f }, { Key(1517129833), 1f } } } }, null);
        GameServerStandIn.RegisterResponse(79, 0, new Dictionary<byte, object> { { 1, empty } }, null);
        GameServerStandIn.RegisterResponse(55, 0, new Dictionary<byte, object> { { 1, new Dictionary<string, Hashtable> { { Key(1517154127), new Hashtable() }, { Key(1517154046), Keys(1517154029, 1517154001) } } } }, null);
        GameServerStandIn.RegisterResponse(53, 0, new Dictionary<byte, object> { { 1, empty } }, null);
        GameServerStandIn.RegisterResponse(54, 0, new Dictionary<byte, object> { { 1, new Dictionary<string, Hashtable> { { Key(1517153941), Keys(1517153910, 1517153889, 1517153856, 1517065293, 1517153828, 1517153817, 1517153807, 1517154808, 1517154780, 1517071436, 1517154768, 1517154758) } } } }, null);
        GameServerStandIn.RegisterResponse(47, 0, new Dictionary<byte, object> { { 57, empty } }, null);
        GameServerStandIn.RegisterResponse(16, 0, new Dictionary<byte, object> { { 16, new Dictionary<int, int>() } }, null);
        GameServerStandIn.RegisterResponse(3, 0, new Dictionary<byte, object> { { 1, empty } }, null);
        GameServerStandIn.RegisterResponse((byte)WebServicesOperationCode.LoadWallet, 0, new Dictionary<byte, object> { { 1, 0L } }, null);
        GameServerStandIn.RegisterResponse((byte)WebServicesOperationCode.GetPremiumTimespan, 0, new Dictionary<byte, object> { { 1, 0d } }, null);
        GameServerStandIn.RegisterResponse(Key(1517151164), 4, 0, new Dictionary<byte, object> { { 5, new Friend[0] }, { 9, new Hashtable[0] } }, null);
    }

    [Fact]
    public void AfterSignInThePreloadRunsOnTheServedDataAndTheLobbySceneLoads()
    {
        ServePreload();
        Login.Login login = LoadLoginScene();
        login.OnSteamLoginSuccess(new Dictionary<string, object>());
        login.EmailCapture.CaptureEmailDialog.Skip.OnClick();
        Assert.Null(UnityEngine.Object.FindObjectOfType<EditorContext>());
        for (int i = 0; i < 10; i++)
            EngineLoop.RunFrame();

        Assert.DoesNotContain("pre-install error", _output.ToString());
        Assert.Equal(1f, login.loadingScreen.slider.value);
        Assert.Equal(StringTableBase<StringTable>.Instance.GetString("progress_message_3"), login.loadingScreen.text);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<EditorContext>());
    }
}
