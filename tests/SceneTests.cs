using System;
using System.IO;
using ExitGames.Client.Photon;
using Mothership;
using Mothership.GUI;
using Mothership.Recycler;
using Svelto.IoC;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static TestHost;

public class SceneTests
{
    static T Presenter<T>(IContainer container) where T : class
    {
        return container.Build<T>();
    }

    static void RunFrames(int frames)
    {
        for (int i = 0; i < frames; i++)
            EngineLoop.RunFrame();
    }

    [Fact]
    public void EachSceneLoadsByNameWithItsViewsJoinedToTheirPresenters()
    {
        TestHost.Start();
        try
        {
            LoadScene("EditorContext");
            var context = UnityEngine.Object.FindObjectOfType<EditorContext>();
            var container = TestHost.Container();
            T View<T>() where T : Component => context.GetComponentInChildren<T>(true);
            Assert.Same(View<PaintToolView>(), Field(Presenter<PaintToolController>(container), "_toolEngine"));
            Assert.Same(View<RobotSettingsView>(), Field(Presenter<RobotControlSettingsPresenter>(container), "settingsView"));
            Assert.Same(View<RobotShopMainView>(), Field(Presenter<RobotShopController>(container), "mRobotShopMainView"));
            Assert.Same(View<EnterCodeScreen>(), Presenter<EnterCodeScreenController>(container).Screen);
            Assert.Same(View<LeagueScreen>(), Field(Presenter<LeagueScreenPresenter>(container), "m_View"));
            Assert.Same(View<LeagueRewardsScreen>(), Field(Presenter<LeagueRewardsPresenter>(container), "Screen"));
            Assert.Same(View<ReviewRequestView>(), Field(Presenter<ReviewRequestPresenter>(container), "_reviewView"));
            Assert.Same(View<SettingsScreen>(), Presenter<SettingsScreenPresenter>(container).settingsScreen);
            Assert.Same(View<ControlsScreen>(), Presenter<ControlsScreenPresenter>(container).Screen);
            Assert.Same(View<MothershipTutorialScreen>(), Field(Presenter<ITutorialStatus>(container), "_mothershipTutorialScreen"));
            Assert.Equal(context.GetComponentsInChildren<CubeRecycler>(true), (CubeRecycler[])Field(Presenter<PremiumBonusController>(container), "m_recyclers"));
            Assert.Same(View<PauseMenuWidgetMothership>(), Field(Presenter<IGuiScreen>(container), "mothership"));
            Assert.NotNull(Field(Presenter<CpuPowerGaugeController>(container), "gauge"));
            Assert.NotNull(Field(Presenter<SocialChatBase>(container), "view"));

            SceneManager.LoadScene("Login");
            RunFrames(1);
            var login = UnityEngine.Object.FindObjectOfType<Login.Login>();
            Assert.Same(login, UnityEngine.Object.FindObjectOfType<SteamLogin>().LoginScript);
            Assert.Null(UnityEngine.Object.FindObjectOfType<EditorContext>());
            SceneManager.LoadScene(ServiceLoadingFlow.LOBBY_SCENE_NAME);
            RunFrames(3);
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<EditorContext>());
            Assert.Null(UnityEngine.Object.FindObjectOfType<SteamLogin>());

            SceneManager.LoadScene("EditorContextTutorial");
            RunFrames(1);
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<EditorContextTutorial>());

            SceneManager.LoadScene("GameInstaller");
            RunFrames(1);
            GameObject loadingScreen = UnityEngine.Object.FindObjectOfType<MultiplayerLoadingScreen>().gameObject;
            Assert.NotNull(loadingScreen.GetComponent<LobbyProgressBar>().progressBar);
            Assert.NotNull(loadingScreen.GetComponent<LobbyPlayerListView>().enemyTeam);
        }
        finally
        {
            TestHost.Stop();
        }
    }
}
