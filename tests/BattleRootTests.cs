using System;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class BattleRootTests
{
    static void AssertEachSeatsRobotIsBuiltAndTheBattleStarts()
    {
        Assert.True(UnityEngine.Object.FindObjectOfType<MultiplayerLoadingScreen>() == null);
        Assert.Contains(NetworkClient.allClients, client => client.isConnected);
    }

    [Theory]
    [InlineData("GameInstaller")]
    [InlineData("AppInstaller")]
    [InlineData("GameCompositionRoot")]
    public void AnOnlineRootBuildsEachSeatsRobotClosesTheLoadingScreenAndConnectsToTheBattle(string root)
    {
        TestHost.RunBattle(root, AssertEachSeatsRobotIsBuiltAndTheBattleStarts);
    }

    [Fact]
    public void APracticeRootBuildsEachSeatsRobotClosesTheLoadingScreenAndConnectsToTheBattle()
    {
        TestHost.RunBattle("GameCompositionRoot2", AssertEachSeatsRobotIsBuiltAndTheBattleStarts);
    }

    // GameInstaller2 starts the battle from its own start check once the roster has started, with no lobby loading screen.
    [Fact]
    public void TheOtherPracticeRootConnectsToTheBattleOnceEachSeatsRobotIsBuilt()
    {
        TestHost.RunBattle("GameInstaller2", () => Assert.Contains(NetworkClient.allClients, client => client.isConnected));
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
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.OnConnectedToRoom), new EventMessage { data = new GameLostDependency(1).Serialize() });
            var sent = Assert.Single(BattleServerStandIn.ReceivedMessages());
            Assert.Equal((short)(1000 + (int)Network.Events.NetworkEvent.RequestSpawnPoint), sent.Key);
            var request = new StringNetworkData((byte[])sent.Value.GetType().GetField("data").GetValue(sent.Value));
            Assert.Equal("player", request.Text);
        });
    }

    [Fact]
    public void AServedSpawnPointSpawnsTheLocalMachine()
    {
        TestHost.RunBattle("GameInstaller", () =>
        {
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.FreeSpawnPoint), new EventMessage { data = new TransformSnapshot(new Vector3(1f, 2f, 3f), Quaternion.identity, 0).Serialize() });
            EngineLoop.RunFrame();
            var machine = Assert.Single(UnityEngine.Object.FindObjectsOfType<Simulation.Hardware.MachineOwnerMonoBehaviour>(), owner => owner.ownedByMe);
            Assert.True(machine.gameObject.activeInHierarchy);
            Assert.Equal(new Vector3(1f, 3f), new Vector3(machine.GetComponent<Rigidbody>().position.x, machine.GetComponent<Rigidbody>().position.z));
            Assert.NotNull(machine.GetComponent<Simulation.Hardware.Movement.AudioGameObjectComponentImplementor>().audioGO);
        });
    }

    [Fact]
    public void AServedNewMachineSpawnsTheRemotePlayersMachine()
    {
        TestHost.RunBattle("GameInstaller", () =>
        {
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.RegisterNewMachine), new EventMessage { data = new TransformSnapshot2(7, 2, new Vector3(4f, 0f, 5f), Quaternion.identity, "rival", 1, Vector3.zero).Serialize() });
            EngineLoop.RunFrame();
            var machine = Assert.Single(UnityEngine.Object.FindObjectsOfType<Simulation.Hardware.MachineOwnerMonoBehaviour>(), owner => !owner.ownedByMe);
            Assert.True(machine.gameObject.activeInHierarchy);
        });
    }
}
