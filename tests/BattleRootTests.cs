using System;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class BattleRootTests
{
    // The player's robot: one cube of type 1 at (2, 1, 0); the rival's has its cubes at (0, 0, 0) and (0, 1, 0).
    static readonly byte[] OffsetCube = { 1, 0, 0, 0, 1, 0, 0, 0, 2, 1, 0, 0, 0 };

    static void AssertEachSeatsRobotIsBuiltAndTheBattleStarts(string root)
    {
        PlayerRosterBuilder roster = TestHost.BattleContainer(root).Build<PlayerRosterBuilder>();
        Assert.Equal(new Byte3(2, 1, 0), Assert.Single(roster.GetPlayer("player").Parts).position);
        Assert.Equal(new[] { new Byte3(0, 0, 0), new Byte3(0, 1, 0) }, System.Linq.Enumerable.Select(roster.GetPlayer("rival").Parts, part => part.position));
        // GameInstaller2 starts the battle from its own start check once the roster has started, with no lobby loading screen.
        Assert.True(root == "GameInstaller2" || UnityEngine.Object.FindObjectOfType<MultiplayerLoadingScreen>() == null);
        Assert.Contains(NetworkClient.allClients, client => client.isConnected);
    }

    [Theory]
    [InlineData("GameInstaller")]
    [InlineData("AppInstaller")]
    [InlineData("GameCompositionRoot")]
    [InlineData("GameCompositionRoot2")]
    [InlineData("GameInstaller2")]
    public void ARootBuildsEachSeatsRobotClosesTheLoadingScreenAndConnectsToTheBattle(string root)
    {
        TestHost.RunBattle(root, () => AssertEachSeatsRobotIsBuiltAndTheBattleStarts(root), OffsetCube);
    }

    sealed class EventMessage : UnityEngine.Networking.MessageBase
    {
        public byte[] data;
    }

    [Fact]
    public void ABattleEventFromTheBattleServerReachesItsCommand()
    {
        TestHost.RunBattle("GameInstaller", () =>
        {
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.GameGuidValidated), new EventMessage { data = new NoPayloadData().Serialize() });
            var sent = Assert.Single(BattleServerStandIn.ReceivedMessages());
            Assert.Equal((short)(1000 + (int)Network.Events.NetworkEvent.RequestSpawnPoint), sent.Key);
            var request = new StringNetworkData((byte[])sent.Value.GetType().GetField("data").GetValue(sent.Value));
            Assert.Equal("player", request.Text);
        });
    }

    // GameInstaller2 answers a seat's spawn point request with one of that seat's team's points (the rival's team is along +x).
    [Fact]
    public void ASpawnPointRequestIsAnsweredWithAPointOfTheRequestingSeatsTeam()
    {
        TestHost.RunBattle("GameInstaller2", () =>
        {
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.RequestSpawnPoint), new EventMessage { data = new StringNetworkData("rival").Serialize() });
            var sent = System.Linq.Enumerable.Last(BattleServerStandIn.ReceivedMessages(), message => message.Key == (short)(1000 + (int)Network.Events.NetworkEvent.FreeSpawnPoint));
            Assert.True(new TransformSnapshot((byte[])sent.Value.GetType().GetField("data").GetValue(sent.Value)).Position.x > 0f);
        });
    }

    [Theory]
    [InlineData("GameInstaller")]
    [InlineData("AppInstaller")]
    [InlineData("GameCompositionRoot")]
    public void AServedSpawnPointSpawnsTheLocalMachine(string root)
    {
        TestHost.RunBattle(root, () =>
        {
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.FreeSpawnPoint), new EventMessage { data = new TransformSnapshot(new Vector3(1f, 2f, 3f), Quaternion.identity, 0).Serialize() });
            EngineLoop.RunFrame();
            var machine = Assert.Single(UnityEngine.Object.FindObjectsOfType<Simulation.Hardware.MachineOwnerMonoBehaviour>(), owner => owner.ownedByMe);
            Assert.True(machine.gameObject.activeInHierarchy);
            Assert.Equal(new Vector3(1f, 3f), new Vector3(machine.GetComponent<Rigidbody>().position.x, machine.GetComponent<Rigidbody>().position.z));
            Assert.NotNull(machine.GetComponent<Simulation.Hardware.Movement.AudioGameObjectComponentImplementor>().audioGO);
        });
    }

    // Another player's machine spawns where the battle server registers it, and the input the server relays for it moves it.
    [Theory]
    [InlineData("GameInstaller")]
    [InlineData("AppInstaller")]
    [InlineData("GameCompositionRoot")]
    public void AServedNewMachineSpawnsTheRemotePlayersMachineAndItsRelayedInputMovesIt(string root)
    {
        TestHost.RunBattle(root, () =>
        {
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.RegisterNewMachine), new EventMessage { data = new TransformSnapshot2(7, 2, new Vector3(4f, 0f, 5f), Quaternion.identity, "rival", 1, Vector3.zero).Serialize() });
            EngineLoop.RunFrame();
            var machine = Assert.Single(UnityEngine.Object.FindObjectsOfType<Simulation.Hardware.MachineOwnerMonoBehaviour>(), owner => !owner.ownedByMe);
            Assert.True(machine.gameObject.activeInHierarchy);
            Assert.Equal(new Vector3(4f, 5f), new Vector3(machine.GetComponent<Rigidbody>().position.x, machine.GetComponent<Rigidbody>().position.z));
            var input = new TileFlagsSerializer();
            input.TileFlagsByIndex[7] = new TileFlagsSerializer.TileFlags { DirectionX = -1f, DirectionY = 1f };
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.OnServerReceivedInputChange), new EventMessage { data = input.Serialize() });
            EngineLoop.RunFrame();
            MachineInputWrapper wrapper = machine.GetComponentInChildren<MachineInputWrapper>();
            Assert.Equal(new Vector2(-1f, 1f), new Vector2(wrapper.horizontalAxis, wrapper.forwardAxis));
        });
    }

    // A robot with the host's plasma weapon spawns on each root and plays: held fire and forward, and GameCompositionRoot's engine
    // sound (FabricSoundEngine, on the machine's audio object), throw nothing.
    [Theory]
    [InlineData("GameInstaller")]
    [InlineData("AppInstaller")]
    [InlineData("GameCompositionRoot")]
    [InlineData("GameCompositionRoot2")]
    [InlineData("GameInstaller2")]
    public void ARobotWithAWeaponSpawnsAndPlaysWithoutAThrow(string root)
    {
        string log = TestHost.RunBattle(root, () =>
        {
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.FreeSpawnPoint), new EventMessage { data = new TransformSnapshot(new Vector3(1f, 2f, 3f), Quaternion.identity, 0).Serialize() });
            Rewired.ReInput.players.GetPlayer(0).SetAxis(CharacterInputAxis.FIRE_1.ToString(), 1f);
            Rewired.ReInput.players.GetPlayer(0).SetAxis(CharacterInputAxis.VERTICAL.ToString(), 1f);
            for (int frame = 0; frame < 10; frame++)
                EngineLoop.RunFrame();
            Assert.True(BattlePlayTests.LocalMachine().GetComponentInChildren<Simulation.Hardware.Weapons.Plasma.PlasmaWeaponMonoBehaviour>().gameObject.activeInHierarchy);
        }, BattlePlayTests.PlasmaRobot);
        Assert.DoesNotContain("NullReferenceException", log);
    }
}
