using System;
using System.IO;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class BattleRootTests
{
    // Starts a battle root as the host does, with the battle's entry data served, and returns the labels of each
    // team list on the loading screen while the scene runs.
    static string[][] StartAndReadTeamLists(string root, int frames)
    {
        TextWriter console = Console.Out;
        Console.SetOut(new StringWriter());
        GameObject scene = null;
        try
        {
            BattleSceneRoots.Load(root);
            var teamLists = UnityEngine.Object.FindObjectOfType<MultiplayerLoadingScreen>().GetComponentsInChildren<LobbyTeamListView>();
            scene = new GameObject(root);
            scene.AddComponent(Program.FindBehaviour(root));
            for (int frame = 0; frame < frames; frame++)
                EngineLoop.RunFrame();
            return teamLists.Select(list => list.GetComponentsInChildren<UILabel>().Select(label => label.text).ToArray()).ToArray();
        }
        finally
        {
            UnityEngine.Object.Destroy(scene);
            EngineLoop.Reset();
            GameServerStandIn.Clear();
            BattleServerStandIn.Clear();
            Console.SetOut(console);
        }
    }

    [Fact]
    public void AnOnlineRootInstallsAndListsTheLobbysSeatsByTeamOnItsLoadingScreen()
    {
        string[][] teams = StartAndReadTeamLists("GameInstaller", 3);
        Assert.Equal(new[] { "player", "player" }, teams[0]);
        Assert.Equal(new[] { "rival", "rival" }, teams[1]);
    }

    [Fact]
    public void APracticeRootInstallsAndListsTheLobbysSeatsByTeamOnItsLoadingScreen()
    {
        string[][] teams = StartAndReadTeamLists("GameCompositionRoot2", 3);
        Assert.Equal(new[] { "player", "player" }, teams[0]);
        Assert.Equal(new[] { "rival", "rival" }, teams[1]);
    }
}
