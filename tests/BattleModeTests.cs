using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class BattleModeTests
{
    // Starts a practice root as the host does and calls check with the root's container while the scene still runs.
    static void StartPractice(string root, Action<Svelto.IoC.IContainer> check)
    {
        TestHost.RunBattle(root, () => check(TestHost.BattleContainer(root)));
    }

    // Holding the map key opens the ping context; the danger ping key, pressed and let go with the mouse on the minimap,
    // pings there: the marker goes on the minimap and the ping counts against the root's cooldown. Once the most it allows
    // are placed, the cooldown is on and runs down with the frames; once a ping's lifetime is over, it no longer counts.
    [Fact]
    public void ThePlayersPingKeyPlacesTheMarkerAndThePingsThatReachTheMostAllowedStartTheCooldown()
    {
        StartPractice("GameCompositionRoot2", container =>
        {
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.FreeSpawnPoint), new EventMessage { data = new TransformSnapshot(new Vector3(1f, 2f, 3f), Quaternion.identity, 0).Serialize() });
            EngineLoop.RunFrame();
            CooldownTimer cooldown = container.Build<CooldownTimer>();
            Rewired.Player keys = Rewired.ReInput.players.GetPlayer(0);
            Input.SetMousePosition(new Vector3(Screen.width - 200f, 100f, 0f));
            keys.SetAxis(CharacterInputAxis.SHOW_MAP.ToString(), 1f);
            EngineLoop.RunFrame();
            for (int ping = 0; ping < cooldown.GetMaxStackCount(); ping++)
            {
                Assert.True(cooldown.GetElapsedTime() <= 0f);
                keys.SetAxis(CharacterInputAxis.MAP_PING_DANGER.ToString(), 1f);
                EngineLoop.RunFrame();
                keys.SetAxis(CharacterInputAxis.MAP_PING_DANGER.ToString(), 0f);
                EngineLoop.RunFrame();
            }
            var markers = Array.FindAll(UnityEngine.Object.FindObjectsOfType<Transform>(), marker => marker.name.StartsWith(Simulation.PingType.DANGER.ToString()));
            Assert.Equal(cooldown.GetMaxStackCount(), markers.Length);
            Assert.Equal(new Vector3(-100f, 50f, 0f), markers[0].localPosition);
            Assert.InRange(cooldown.GetElapsedTime(), 0.001f, cooldown.GetHideDelay());
            EngineLoop.DeltaTime = 1f;
            for (int frame = 0; frame < 40; frame++)
                EngineLoop.RunFrame();
            Assert.True(cooldown.GetElapsedTime() <= 0f);
            Assert.Equal(0, cooldown.GetCurrentStackCount());
            Assert.Empty(cooldown.GetStackCounts());
        });
    }

    // Online, with the map key held, the danger and then the move-here ping keys each ping on the minimap: a marker each, and
    // each ping sent to the battle server.
    [Theory]
    [InlineData("GameInstaller")]
    [InlineData("AppInstaller")]
    public void ThePlayersPingKeysPlaceTheirMarkersAndSendThePings(string root)
    {
        BattlePlayTests.StartBattle(root, () =>
        {
            Rewired.Player keys = Rewired.ReInput.players.GetPlayer(0);
            Input.SetMousePosition(new Vector3(Screen.width - 200f, 100f, 0f));
            keys.SetAxis(CharacterInputAxis.SHOW_MAP.ToString(), 1f);
            EngineLoop.RunFrame();
            foreach (CharacterInputAxis ping in new[] { CharacterInputAxis.MAP_PING_DANGER, CharacterInputAxis.MAP_PING_MOVE_HERE })
            {
                keys.SetAxis(ping.ToString(), 1f);
                EngineLoop.RunFrame();
                keys.SetAxis(ping.ToString(), 0f);
                EngineLoop.RunFrame();
            }
            var markers = UnityEngine.Object.FindObjectsOfType<Transform>().Select(marker => marker.name).Where(name => name.StartsWith("DANGER") || name.StartsWith("MOVE_HERE"));
            Assert.Equal(new[] { "DANGER(Clone)", "MOVE_HERE(Clone)" }, markers);
            Assert.Equal(2, BattleServerStandIn.ReceivedMessages().Count(sent => sent.Key == (short)(1000 + (int)Network.Events.NetworkEvent.MapPingEvent)));
        });
    }

    // A ping that the battle server serves from another player shows its marker on the minimap, labelled with the sender's name.
    [Theory]
    [InlineData("GameInstaller")]
    [InlineData("AppInstaller")]
    public void AServedPingFromAnotherPlayerShowsItsMarker(string root)
    {
        TestHost.RunBattle(root, () =>
        {
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.RegisterNewMachine), new EventMessage { data = new TransformSnapshot2(7, 2, new Vector3(4f, 0f, 5f), Quaternion.identity, "rival", 1, Vector3.zero).Serialize() });
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.MapPingEvent), new EventMessage { data = new ActionData(7, 1, Simulation.PingType.MOVE_HERE, new Vector3(4f, 0f, 5f)).Serialize() });
            EngineLoop.RunFrame();
            var ping = Assert.Single(UnityEngine.Object.FindObjectsOfType<MapPingComponent>(), built => built.gameObject.activeInHierarchy);
            Assert.Equal("rival", ping.GetComponentInChildren<UILabel>().text);
            Transform marker = Assert.Single(UnityEngine.Object.FindObjectsOfType<Transform>(), shown => shown.name.StartsWith(Simulation.PingType.MOVE_HERE.ToString()));
            Assert.Equal(new Vector3(-192f, 10f, 0f), marker.localPosition);
        });
    }

    sealed class EventMessage : UnityEngine.Networking.MessageBase
    {
        public byte[] data;
    }

    // Once the battle server's game time has come, Escape, as the player's input map reads it, opens the pause menu.
    [Fact]
    public void EscapeOpensThePauseMenuOnceTheGameTimeHasCome()
    {
        StartPractice("GameCompositionRoot2", container =>
        {
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.CurrentGameTime), new EventMessage { data = new SessionSaveData(5f).Serialize() });
            EngineLoop.RunFrame();
            TestHost.PressButton(1517081059);
            Assert.Equal(GuiScreens.PauseMenu, container.Build<GameSessionState>().GetCurrentScreen());
            Assert.True(UnityEngine.Object.FindObjectOfType<PauseMenuWidgetSimulation>().menuPanel.activeInHierarchy);
            Assert.True(Time.timeScale < 0.001f);
        });
    }

    // Once the battle server's game start time has come (online) and the local machine has spawned, Escape, as the player's
    // input map reads it, opens the pause menu with no quit confirmation, and its Quit loads the garage.
    [Theory]
    [InlineData("GameInstaller")]
    [InlineData("AppInstaller")]
    [InlineData("GameCompositionRoot")]
    [InlineData("GameInstaller2")]
    public void EscapeOpensThePauseMenuAndItsQuitLoadsTheGarage(string root)
    {
        BattlePlayTests.StartBattle(root, () =>
        {
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.TimeToGameStart), new EventMessage { data = new SessionSaveData(5f).Serialize() });
            EngineLoop.RunFrame();
            TestHost.PressButton(1517081059);
            PauseMenuWidgetSimulation menu = UnityEngine.Object.FindObjectOfType<PauseMenuWidgetSimulation>();
            Assert.True(menu.menuPanel.activeInHierarchy);
            Assert.False(menu.confirmQuitDialog.activeInHierarchy);
            EngineLoop.RunFrame();
            string loaded = null;
            UnityEngine.SceneManagement.SceneManager.sceneLoader = name => loaded = name;
            GameObject.Find("QuitButton").GetComponent<UIGenericButtonBroadcaster>().OnClick();
            Assert.Equal(ServiceLoadingFlow.LOBBY_SCENE_NAME, loaded);
        });
    }

    // The battle server's match end shows the win or the loss screen.
    [Theory]
    [InlineData("GameCompositionRoot2", Network.Events.NetworkEvent.GameWon, 1517141111)]
    [InlineData("GameInstaller2", Network.Events.NetworkEvent.GameLost, 1517141049)]
    public void TheServedMatchEndShowsTheWinOrTheLossScreen(string root, Network.Events.NetworkEvent end, int screen)
    {
        StartPractice(root, container =>
        {
            BattleServerStandIn.Send((short)(1000 + (int)end), new EventMessage { data = new GameLostDependency(1).Serialize() });
            EngineLoop.RunFrame();
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<Animation>(), shown => shown.name.StartsWith(ObfuscatedStrings.GetString(screen)));
        });
    }

    // Once the battle server places the player, the practice root spawns the other seat as an AI bot at a spawning
    // point of its team, its behaviour tree running with the player as its human target.
    [Fact]
    public void OnceThePlayerSpawnsTheBotSpawnsAndItsBehaviourTreeRunsWithThePlayerAsItsTarget()
    {
        StartPractice("GameCompositionRoot2", container =>
        {
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.FreeSpawnPoint), new EventMessage { data = new TransformSnapshot(new Vector3(1f, 2f, 3f), Quaternion.identity, 0).Serialize() });
            EngineLoop.RunFrame();
            AIEnemyBehaviorTree bot = Assert.Single(UnityEngine.Object.FindObjectsOfType<AIEnemyBehaviorTree>());
            Assert.Equal("rival", bot.name);
            Assert.Contains(GameObject.Find("SpawnPoints1").GetComponent<TeamSpawnPoints>().GetSpawnPoints(), point => point.transform.position.x == bot.transform.position.x);
            var player = Assert.Single(UnityEngine.Object.FindObjectsOfType<Simulation.Hardware.MachineOwnerMonoBehaviour>(), owner => owner.ownedByMe);
            Assert.Same(player.GetComponent<Rigidbody>(), bot.humanPlayerTargetComponent.rigidBody);
            Assert.True(bot.IsRunning);
        });
    }

    // A kill assist that the battle server grants is counted for each assisting player and each new total reported.
    [Fact]
    public void AKillAssistIsCountedAndItsTotalReported()
    {
        StartPractice("GameCompositionRoot2", container =>
        {
            for (int assist = 0; assist < 2; assist++)
                BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.AssistBonusRequest), new EventMessage { data = new IntListPayload(new System.Collections.Generic.List<int> { 3 }).Serialize() });
            var sent = BattleServerStandIn.ReceivedMessages()[BattleServerStandIn.ReceivedMessages().Count - 1];
            Assert.Equal((short)(1000 + (int)Network.Events.NetworkEvent.UpdateGameStats), sent.Key);
            var reported = new InGameStatEntry((byte[])sent.Value.GetType().GetField("data").GetValue(sent.Value));
            Assert.Equal((3, InGameStatId.KillAssist, 2u), (reported.GetOwnerId(), reported.GetStatId(), reported.GetStatValue()));
        });
    }

    // After the match end the battle stats screen lists each seat, the other team's first, with the stats and score
    // the battle server served, and the local player's served score is added to the player's level progress.
    [Theory]
    [InlineData("GameCompositionRoot2", Network.Events.NetworkEvent.GameWon)]
    [InlineData("GameInstaller2", Network.Events.NetworkEvent.GameLost)]
    public void AfterTheMatchEndTheStatsScreenShowsTheServedScore(string root, Network.Events.NetworkEvent end)
    {
        StartPractice(root, container =>
        {
            float progress = 0f;
            container.Build<IDamageReceiver>().SubscribeTurnChanged(value => progress = value);
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.FreeSpawnPoint), new EventMessage { data = new TransformSnapshot(new Vector3(1f, 2f, 3f), Quaternion.identity, 0).Serialize() });
            EngineLoop.RunFrame();
            int player = container.Build<TargetingService>().GetLocalPlayerId();
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.UpdateGameStats), new EventMessage { data = new InGameStatEntry(player, InGameStatId.Kill, 2, 150).Serialize() });
            BattleServerStandIn.Send((short)(1000 + (int)end), new EventMessage { data = new GameLostDependency(1).Serialize() });
            EngineLoop.RunFrame();
            EngineLoop.RunFrame();
            Assert.Equal(GuiScreens.BattleStatsScreen, container.Build<ScreenNavigator>().CurrentScreen());
            var names = Array.FindAll(UnityEngine.Object.FindObjectsOfType<UILabel>(), label => label.name == "PlayerName" && label.gameObject.activeInHierarchy);
            Assert.Equal(new[] { "rival", "player" }, Array.ConvertAll(names, label => label.text));
            Transform row = names[1].transform.parent;
            Assert.Equal(("2", "150"), (row.Find("Kill").GetComponent<UILabel>().text, row.Find("Score").GetComponent<UILabel>().text));
            Assert.Equal("0", names[0].transform.parent.Find("Score").GetComponent<UILabel>().text);
            Assert.Equal(150f, progress);
        });
    }

    // The match end sets the outcome, so the stats screen's OK button is enabled; OK leaves the battle for the garage.
    [Theory]
    [InlineData("GameCompositionRoot2", Network.Events.NetworkEvent.GameWon)]
    [InlineData("GameInstaller2", Network.Events.NetworkEvent.GameLost)]
    public void AfterTheMatchEndTheStatsScreensOkLoadsTheGarage(string root, Network.Events.NetworkEvent end)
    {
        StartPractice(root, container =>
        {
            BattleServerStandIn.Send((short)(1000 + (int)end), new EventMessage { data = new GameLostDependency(1).Serialize() });
            EngineLoop.RunFrame();
            EngineLoop.RunFrame();
            string loaded = null;
            UnityEngine.SceneManagement.SceneManager.sceneLoader = name => loaded = name;
            UIButton ok = UnityEngine.Object.FindObjectOfType<BattleStatsPlayerLayout>().okButton;
            Assert.True(ok.isEnabled);
            ok.OnClick();
            Assert.Equal(ServiceLoadingFlow.LOBBY_SCENE_NAME, loaded);
        });
    }

    // Once the bot has spawned, the match ends when one side has no machine left: the served shot that destroys the bot's
    // cubes shows the win screen, the one that destroys the player's the loss screen, and then the stats screen opens.
    [Theory]
    [InlineData(false, 1517141111)]
    [InlineData(true, 1517141049)]
    public void DestroyingASidesLastCubeEndsThePracticeMatch(bool ownMachine, int screen)
    {
        StartPractice("GameCompositionRoot2", container =>
        {
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.FreeSpawnPoint), new EventMessage { data = new TransformSnapshot(new Vector3(1f, 2f, 3f), Quaternion.identity, 0).Serialize() });
            EngineLoop.RunFrame();
            var machines = UnityEngine.Object.FindObjectsOfType<Simulation.Hardware.MachineOwnerMonoBehaviour>();
            var target = Array.Find(machines, owner => owner.ownedByMe == ownMachine);
            var shot = new ShotMessage { shooterId = Array.Find(machines, owner => owner != target).machineId };
            shot.hitList.Add(new HitTarget { targetId = target.machineId, cell = new Byte3(0, 0, 0) });
            shot.hitList.Add(new HitTarget { targetId = target.machineId, cell = new Byte3(0, 1, 0) });
            EngineLoop.RunFrame();
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<Animation>());
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.DestroyCube), new EventMessage { data = shot.Serialize() });
            EngineLoop.RunFrame();
            EngineLoop.RunFrame();
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<Animation>(), shown => shown.name.StartsWith(ObfuscatedStrings.GetString(screen)));
            EngineLoop.RunFrame();
            Assert.Equal(GuiScreens.BattleStatsScreen, container.Build<ScreenNavigator>().CurrentScreen());
        });
    }

    // The bot sees the player through the scene's colliders: its behaviour tree picks the player as its target and
    // drives toward it, turning to the side the player is on.
    [Fact]
    public void TheBotSeesThePlayerAndChasesIt()
    {
        StartPractice("GameCompositionRoot2", container =>
        {
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.FreeSpawnPoint), new EventMessage { data = new TransformSnapshot(new Vector3(1f, 2f, 3f), Quaternion.identity, 0).Serialize() });
            for (int frame = 0; frame < 3; frame++)
                EngineLoop.RunFrame();
            AIEnemyBehaviorTree bot = UnityEngine.Object.FindObjectOfType<AIEnemyBehaviorTree>();
            AIInputWrapper input = bot.GetComponentInChildren<AIInputWrapper>();
            Assert.True(bot.isHumanPlayerVisible);
            Assert.Equal((1f, -1f), (input.forwardAxis, input.horizontalAxis));
        });
    }
}
