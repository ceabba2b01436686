using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class DamageTests
{
    sealed class EventMessage : UnityEngine.Networking.MessageBase
    {
        public byte[] data;
    }

    // A robot of four cubes of type 1 stacked from the ground up; the one nearest its centre (the second) is its root.
    static readonly byte[] Tower = { 4, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 0, 2, 0, 0, 0, 1, 0, 0, 0, 0, 3, 0, 0, 0 };

    internal static void Send(Network.Events.NetworkEvent networkEvent, byte[] data)
    {
        BattleServerStandIn.Send((short)(1000 + (int)networkEvent), new EventMessage { data = data });
        EngineLoop.RunFrame();
        EngineLoop.RunFrame();
    }

    // Starts a battle root with the tower as the player's robot.
    static void StartTower(string root, Action check)
    {
        BattlePlayTests.StartBattle(root, check, null, Tower);
    }

    static CubeWorld Cubes(string root, int machineId)
    {
        return TestHost.BattleContainer(root).Build<TargetHandlerRegistry>().Get(Simulation.Hardware.Weapons.TargetType.Player, machineId);
    }

    // The battle server's DestroyCube shot on the third cube destroys it, and the fourth, cut off from the root, falls away.
    [Theory]
    [InlineData("GameInstaller2")]
    [InlineData("GameCompositionRoot2")]
    public void ADestroyCubeShotRemovesTheHitCubeAndTheCubesCutOffFromTheRoot(string root)
    {
        StartTower(root, () =>
        {
            int machineId = BattlePlayTests.LocalMachine().machineId;
            CubeWorld cubes = Cubes(root, machineId);
            Assert.Equal(4, cubes.GetPendingCubes().Count);
            var shot = new ShotMessage { shooterId = machineId };
            shot.hitList.Add(new HitTarget { targetId = machineId, cell = new Byte3(0, 2, 0) });
            Send(Network.Events.NetworkEvent.DestroyCube, shot.Serialize());
            Assert.Equal(2, cubes.GetPendingCubes().Count);
            Assert.False(cubes.GetCubeObject(new Byte3(0, 2, 0)).activeSelf);
            Assert.False(cubes.GetCubeObject(new Byte3(0, 3, 0)).activeSelf);
            Assert.True(cubes.GetCubeObject(new Byte3(0, 0, 0)).activeSelf && cubes.GetCubeObject(new Byte3(0, 1, 0)).activeSelf);
        });
    }

    // The HUD's health bar is full when the machine spawns and falls with the CPU of the cubes the machine loses, each once,
    // measured above the served threshold (op 34, a quarter): the DestroyCube shot on the top cube, then the one on the cube
    // below it, each leave as many cubes as the hit cube's height.
    [Theory]
    [InlineData("GameInstaller")]
    [InlineData("GameInstaller2")]
    [InlineData("GameCompositionRoot2")]
    public void TheHealthBarFallsAsTheMachineLosesCubes(string root)
    {
        StartTower(root, () =>
        {
            UISlider healthBar = UnityEngine.Object.FindObjectOfType<LocalPlayerHealthBarView>().healthBar;
            Assert.Equal(1f, healthBar.value);
            int machineId = BattlePlayTests.LocalMachine().machineId;
            foreach (int y in new[] { 3, 2 })
            {
                var shot = new ShotMessage { shooterId = machineId };
                shot.hitList.Add(new HitTarget { targetId = machineId, cell = new Byte3(0, y, 0) });
                Send(Network.Events.NetworkEvent.DestroyCube, shot.Serialize());
                Assert.Equal((y / 4f - 0.25f) / (1f - 0.25f), healthBar.value, 4);
            }
        });
    }

    // Another player's shot (the battle server's DestroyCube) on the local robot's only cube: the client reports its machine destroyed.
    [Theory]
    [InlineData("GameInstaller")]
    [InlineData("AppInstaller")]
    [InlineData("GameCompositionRoot")]
    public void AMachineWhoseLastCubeIsDestroyedIsReportedDestroyed(string root)
    {
        BattlePlayTests.StartBattle(root, () =>
        {
            Send(Network.Events.NetworkEvent.RegisterNewMachine, new TransformSnapshot2(7, 2, new Vector3(4f, 0f, 5f), Quaternion.identity, "rival", 1, Vector3.zero).Serialize());
            int machineId = BattlePlayTests.LocalMachine().machineId;
            var shot = new ShotMessage { shooterId = Assert.Single(UnityEngine.Object.FindObjectsOfType<Simulation.Hardware.MachineOwnerMonoBehaviour>(), owner => !owner.ownedByMe).machineId };
            shot.hitList.Add(new HitTarget { targetId = machineId, cell = new Byte3(0, 0, 0) });
            Send(Network.Events.NetworkEvent.DestroyCube, shot.Serialize());
            Assert.Empty(Cubes(root, machineId).GetPendingCubes());
            Assert.Contains(BattleServerStandIn.ReceivedMessages(), sent => sent.Key == (short)(1000 + (int)Network.Events.NetworkEvent.MachineDestroyed));
        });
    }

    // After a DestroyCube shot, the battle server's heal shot (HealSelf in practice, HealSelfResponse online) on the two lost
    // cubes brings them back whole and active.
    [Theory]
    [InlineData("GameInstaller2", Network.Events.NetworkEvent.HealSelf)]
    [InlineData("GameCompositionRoot2", Network.Events.NetworkEvent.HealSelf)]
    [InlineData("GameInstaller", Network.Events.NetworkEvent.HealSelfResponse)]
    [InlineData("AppInstaller", Network.Events.NetworkEvent.HealSelfResponse)]
    [InlineData("GameCompositionRoot", Network.Events.NetworkEvent.HealSelfResponse)]
    public void AHealShotRestoresTheDestroyedCubes(string root, Network.Events.NetworkEvent heal)
    {
        StartTower(root, () =>
        {
            int machineId = BattlePlayTests.LocalMachine().machineId;
            CubeWorld cubes = Cubes(root, machineId);
            var shot = new ShotMessage { shooterId = machineId };
            shot.hitList.Add(new HitTarget { targetId = machineId, cell = new Byte3(0, 2, 0) });
            Send(Network.Events.NetworkEvent.DestroyCube, shot.Serialize());
            Assert.Equal(2, cubes.GetPendingCubes().Count);
            var healShot = new HardwareTargetPacket(machineId, new List<HitTarget>
            {
                new HitTarget { targetId = machineId, cell = new Byte3(0, 2, 0), vko = 1000 },
                new HitTarget { targetId = machineId, cell = new Byte3(0, 3, 0), vko = 1000 },
            }, Simulation.Hardware.Weapons.TargetType.Player);
            Send(heal, healShot.Serialize());
            Assert.Equal(4, cubes.GetPendingCubes().Count);
            Block top = cubes.GetCubeEntry(new Byte3(0, 3, 0)).GetBlock();
            Assert.Equal(top.maxHealth, top.health);
            Assert.True(cubes.GetCubeObject(new Byte3(0, 2, 0)).activeSelf && cubes.GetCubeObject(new Byte3(0, 3, 0)).activeSelf);
        });
    }
}
