using System;
using System.Linq;
using UnityEngine.Networking;
using UnityEngine;
using Xunit;

public class BattlePlayTests
{
    sealed class EventMessage : UnityEngine.Networking.MessageBase
    {
        public byte[] data;
    }

    // Starts a battle root as the host does, spawns the local machine where an online root's battle server places it,
    // and calls check while the scene still runs.
    internal static void StartBattle(string root, Action check, Action<GameObject> fitCube = null, byte[] robot = null)
    {
        TestHost.RunBattle(root, () =>
        {
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.FreeSpawnPoint), new EventMessage { data = new TransformSnapshot(new Vector3(1f, 2f, 3f), Quaternion.identity, 0).Serialize() });
            EngineLoop.RunFrame();
            check();
        }, robot, fitCube);
    }

    internal static Simulation.Hardware.MachineOwnerMonoBehaviour LocalMachine()
    {
        return Assert.Single(UnityEngine.Object.FindObjectsOfType<Simulation.Hardware.MachineOwnerMonoBehaviour>(), owner => owner.ownedByMe);
    }

    // The robot is one wheel cube (type 2): once the battle server's game start time has come, holding forward drives the wheel
    // through the local machine's hover controller, and an online root sends the changed input to the battle server.
    [Theory]
    [InlineData("GameInstaller")]
    [InlineData("GameCompositionRoot2")]
    [InlineData("AppInstaller")]
    [InlineData("GameCompositionRoot")]
    [InlineData("GameInstaller2")]
    public void HoldingForwardDrivesTheLocalMachinesWheels(string root)
    {
        StartBattle(root, () =>
        {
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.TimeToGameStart), new EventMessage { data = new SessionSaveData(5f).Serialize() });
            Rewired.ReInput.players.GetPlayer(0).SetAxis(CharacterInputAxis.VERTICAL.ToString(), 1f);
            for (int frame = 0; frame < 3; frame++)
                EngineLoop.RunFrame();
            Assert.True(LocalMachine().GetComponentInChildren<CubeWheel>().wheelCollider.motorTorque > 0f);
            if (!root.EndsWith("2"))
                Assert.Contains(BattleServerStandIn.ReceivedMessages(), sent => sent.Key == (short)(1000 + (int)Network.Events.NetworkEvent.OnPlayerInputChanged));
        }, robot: new byte[] { 1, 0, 0, 0, 2, 0, 0, 0, 0, 0, 0, 0, 0 });
    }

    // A robot of a cube of type 1 and, on top of it, the host's plasma weapon cube (type 3), which the catalogue serves with its category and size.
    internal static readonly byte[] PlasmaRobot = { 2, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 3, 0, 0, 0, 0, 1, 0, 0, 0 };

    // Holding fire selects the local machine's plasma weapon and fires it: its cooldown, the served time between shots, is spent;
    // held on while the weapon cools down it does not fire again, and once fire is released it fires no more.
    [Theory]
    [InlineData("GameInstaller")]
    [InlineData("GameCompositionRoot2")]
    public void HoldingFireSpendsTheWeaponsCooldownAndReleasingStopsIt(string root)
    {
        StartBattle(root, () =>
        {
            var engines = (System.Collections.IDictionary)TestHost.Field(TestHost.BattleContainer(root).Build<Svelto.ECS.IEntityFactory>(), "_enginesByNodeType");
            object cooldown = Assert.Single((Svelto.ECS.INodeEngine<Svelto.ECS.INode>[])TestHost.Field(engines[typeof(ActorNode)], "_buffer"), engine => engine is WeaponCooldownEngine);
            Rewired.Player player = Rewired.ReInput.players.GetPlayer(0);
            player.SetAxis(CharacterInputAxis.FIRE_1.ToString(), 1f);
            for (int frame = 0; frame < 2; frame++)
                EngineLoop.RunFrame();
            var weapon = (ActorInput)LocalMachine().GetComponentInChildren<Simulation.Hardware.Weapons.BaseWeaponMonoBehaviour>();
            var group = (ItemCooldownTracker)Assert.Single(((System.Collections.IDictionary)TestHost.Field(cooldown, "_nodesPerGroup")).Values);
            Assert.Same(weapon.itemDescriptor, group.GetCurrentItem());
            float spent = group.cooldownDurations[weapon.itemDescriptor];
            Assert.InRange(spent, 0.45f, 0.5f);
            for (int frame = 0; frame < 10; frame++)
                EngineLoop.RunFrame();
            Assert.InRange(group.cooldownDurations[weapon.itemDescriptor], 0.01f, spent - 0.1f);
            player.SetAxis(CharacterInputAxis.FIRE_1.ToString(), 0f);
            for (int frame = 0; frame < 40; frame++)
                EngineLoop.RunFrame();
            Assert.True(group.cooldownDurations[weapon.itemDescriptor] <= 0f);
        }, robot: PlasmaRobot);
    }

    // The host's weapon cube on the robot builds the weapon's entity from the part's implementors when the machine spawns.
    [Theory]
    [InlineData("GameInstaller")]
    [InlineData("GameInstaller2")]
    public void APartHolderOnTheRobotsCubeBuildsThePartsEntity(string root)
    {
        StartBattle(root, () =>
        {
            var weapon = LocalMachine().GetComponentInChildren<Simulation.Hardware.Weapons.Plasma.PlasmaWeaponMonoBehaviour>();
            var nodes = (System.Collections.IDictionary)TestHost.Field(TestHost.BattleContainer(root).Build<Svelto.ECS.IEntityFactory>(), "_nodesByTypeAndID");
            var node = (ConfigHolder)((System.Collections.IDictionary)nodes[typeof(ConfigHolder)])[weapon.gameObject.GetInstanceID()];
            Assert.Same(weapon, node.Config);
        }, robot: PlasmaRobot);
    }

    // The robot's cube carries a radar: the enemy within its range (a served machine online, the bot in practice) is detected,
    // the client asks the battle server to mark it and the minimap shows it.
    [Theory]
    [InlineData("GameInstaller")]
    [InlineData("GameCompositionRoot2")]
    public void ARadarOnTheRobotMarksAnEnemyInRange(string root)
    {
        StartBattle(root, () =>
        {
            if (root == "GameInstaller")
                BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.RegisterNewMachine), new EventMessage { data = new TransformSnapshot2(7, 2, new Vector3(4f, 0f, 5f), Quaternion.identity, "rival", 1, Vector3.zero).Serialize() });
            for (int frame = 0; frame < 40; frame++)
                EngineLoop.RunFrame();
            var sent = Assert.Single(BattleServerStandIn.ReceivedMessages(), message => message.Key == (short)(1000 + (int)Network.Events.NetworkEvent.RequestFirstRadarDetection));
            int enemy = new OwnerIdMessage((byte[])sent.Value.GetType().GetField("data").GetValue(sent.Value)).GetOwnerId();
            Assert.False(TestHost.BattleContainer(root).Build<TargetingService>().IsAlly(Simulation.Hardware.Weapons.TargetType.Player, enemy));
            Assert.True(TestHost.BattleContainer(root).Build<PlayerRadarPresenter>().IsPlayerEnabled(enemy));
        }, cube =>
        {
            CubeEnemyRadar radar = cube.AddComponent<CubeEnemyRadar>();
            radar.horizTrans = radar.vertTrans = cube.transform;
            radar.indicators = new GameObject[0];
        });
    }

    // Another player's machine that an EMP stunned (the battle server's SpawnEmpMachineEffect, which the stunning client broadcast)
    // is stunned here too, until the battle server says its stun ended.
    [Theory]
    [InlineData("GameInstaller")]
    [InlineData("AppInstaller")]
    [InlineData("GameCompositionRoot")]
    public void TheBattleServersEmpEffectStunsTheOtherPlayersMachineUntilItEnds(string root)
    {
        StartBattle(root, () =>
        {
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.RegisterNewMachine), new EventMessage { data = new TransformSnapshot2(7, 2, new Vector3(4f, 0f, 5f), Quaternion.identity, "rival", 1, Vector3.zero).Serialize() });
            EngineLoop.RunFrame();
            var rival = Assert.Single(UnityEngine.Object.FindObjectsOfType<Simulation.Hardware.MachineOwnerMonoBehaviour>(), owner => !owner.ownedByMe);
            foreach (bool stunned in new[] { true, false })
            {
                StatusPacket stun = new StatusPacket();
                stun.Set(rival.machineId, stunned, 1);
                BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.SpawnEmpMachineEffect), new EventMessage { data = stun.Serialize() });
                for (int frame = 0; frame < 3; frame++)
                    EngineLoop.RunFrame();
                Assert.Equal(stunned, rival.GetComponentInChildren<Simulation.MachineStunMonoBehaviour>().stunned);
            }
        });
    }

    // Another player's shield module (the battle server's SpawnShield) puts its shield up where that player placed it.
    [Fact]
    public void AnotherPlayersShieldGoesUpWhereTheServerPlacesIt()
    {
        StartBattle("GameInstaller", () =>
        {
            ShieldRequest shield = new ShieldRequest().WithTransform(new Vector3(4f, 0f, 5f), Quaternion.identity, 7);
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.SpawnShield), new EventMessage { data = shield.Serialize() });
            EngineLoop.RunFrame();
            ShieldEntity up = Assert.Single(UnityEngine.Object.FindObjectsOfType<ShieldEntity>(), entity => entity.gameObject.activeSelf);
            Assert.Equal(new Vector3(4f, 0f, 5f), up.transform.position);
        });
    }

    // An enemy's EMP module (the rival's robot carries one): the locator the battle server spawns for that player (SpawnEmpLocator)
    // counts down and stuns the local machine within its range; the stun ends after the locator's stun time and its end is sent
    // to the battle server.
    [Theory]
    [InlineData("GameInstaller")]
    [InlineData("AppInstaller")]
    [InlineData("GameCompositionRoot")]
    public void AnEnemysEmpLocatorStunsTheMachineInRangeForItsStunTime(string root)
    {
        StartBattle(root, () =>
        {
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.RegisterNewMachine), new EventMessage { data = new TransformSnapshot2(7, 2, new Vector3(4f, 0f, 5f), Quaternion.identity, "rival", 1, Vector3.zero).Serialize() });
            EngineLoop.RunFrame();
            BattleServerStandIn.Send((short)(1000 + (int)Network.Events.NetworkEvent.SpawnEmpLocator), new EventMessage { data = new TransformSyncData().Set(new Vector3(1f, 2f, 3f), 0f, 0f, 0f, 7, 0).Serialize() });
            for (int frame = 0; frame < 3; frame++)
                EngineLoop.RunFrame();
            var stun = LocalMachine().GetComponentInChildren<Simulation.MachineStunMonoBehaviour>();
            Assert.True(stun.stunned);
            EngineLoop.DeltaTime = 0.25f;
            for (int frame = 0; frame < 16; frame++)
                EngineLoop.RunFrame();
            Assert.False(stun.stunned);
            var sent = BattleServerStandIn.ReceivedMessages().Last(message => message.Key == (short)(1000 + (int)Network.Events.NetworkEvent.BroadcastSpawnEmpMachineEffect));
            var released = new StatusPacket((byte[])sent.Value.GetType().GetField("data").GetValue(sent.Value));
            Assert.Equal((LocalMachine().machineId, false), (released.cubesUsed, released.isWinner));
        });
    }
}
