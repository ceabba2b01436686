using System;
using System.IO;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

public class BattleRootTests
{
    static string Run(string root, int frames, out MultiplayerLoadingScreen loadingScreen)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            BattleSceneRoots.Load(root);
            loadingScreen = UnityEngine.Object.FindObjectOfType<MultiplayerLoadingScreen>();
            Program.RunScene(new[] { root }, frames);
        }
        finally
        {
            Console.SetOut(console);
            EngineLoop.Reset();
            GameServerStandIn.Clear();
        }
        return output.ToString();
    }

    [Fact]
    public void AnOnlineRootInstallsWithTheEntryDataAndClosesTheLoadingScreen()
    {
        MultiplayerLoadingScreen loadingScreen;
        string output = Run("GameInstaller", 5, out loadingScreen);
        Assert.DoesNotContain("Error: GameInstaller ", output);
        Assert.NotNull((object)loadingScreen);
        Assert.True(loadingScreen == null);
    }

    [Fact]
    public void APracticeRootInstallsWithTheEntryDataAndClosesTheLoadingScreen()
    {
        MultiplayerLoadingScreen loadingScreen;
        string output = Run("GameCompositionRoot2", 5, out loadingScreen);
        Assert.DoesNotContain("Error: GameCompositionRoot2 ", output);
        Assert.NotNull((object)loadingScreen);
        Assert.True(loadingScreen == null);
    }
}
