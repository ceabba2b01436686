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

    sealed class EventMessage : UnityEngine.Networking.MessageBase
    {
        public byte[] data;
    }

    // The battle server's events reach the commands that ServiceWiring registers once the root launches the game
    // (as its loading screen does when every seat's robot is built).
    [Fact]
    public void ABattleEventFromTheBattleServerReachesItsCommand()
    {
        TextWriter console = Console.Out;
        Console.SetOut(new StringWriter());
        BattleSceneRoots.Load("GameInstaller");
        var scene = new GameObject("GameInstaller");
        var context = scene.AddComponent(Program.FindBehaviour("GameInstaller"));
        try
        {
            EngineLoop.RunFrame();
            var root = (InstallerBase)context.GetType().GetField("_applicationRoot", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(context);
            new GameLauncher(root, null).Launch();
            int clients = BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.OnConnectedToRoom), new EventMessage { data = new dtr(1).Serialize() });
            Assert.Equal(1, clients);
            var sent = Assert.Single(BattleServerStandIn.ReceivedMessages());
            Assert.Equal((short)(1000 + (int)Network.Events.NetworkEvent.RequestSpawnPoint), sent.Key);
            var request = new StringNetworkData((byte[])sent.Value.GetType().GetField("data").GetValue(sent.Value));
            Assert.Equal("player", request.Text);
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
}
