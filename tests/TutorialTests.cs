using UnityEngine;
using Xunit;

public class TutorialTests
{
    // The tutorial runs in the test mode's world: it spawns the enemy that the lobby's EnterBattle named, and the battle
    // server's DestroyCube shot of the player's machine on the enemy's two cubes destroys it and completes the tutorial.
    [Fact]
    public void TheBattleTutorialSpawnsTheLobbysEnemyAndCompletesWhenThePlayerDestroysIt()
    {
        GameStaticState.IsTutorialCompleted = null;
        try
        {
            TestHost.RunBattle("EditorContextTutorial", () =>
            {
                PlayMakerFSM fsm = UnityEngine.Object.FindObjectOfType<PlayMakerFSM>();
                Assert.Equal("CheckTargetRobotDestroyedNode", fsm.ActiveStateName);
                Simulation.Hardware.MachineOwnerMonoBehaviour target = Assert.Single(UnityEngine.Object.FindObjectsOfType<Simulation.Hardware.MachineOwnerMonoBehaviour>(), owner => owner.ownedByAi);
                Assert.True(target.gameObject.activeInHierarchy);
                DamageTests.Send(Network.Events.NetworkEvent.FreeSpawnPoint, new TransformSnapshot(new Vector3(1f, 2f, 3f), Quaternion.identity, 0).Serialize());
                Assert.Null(GameStaticState.IsTutorialCompleted);

                var shot = new ShotMessage { shooterId = BattlePlayTests.LocalMachine().machineId };
                shot.hitList.Add(new HitTarget { targetId = target.machineId, cell = new Byte3(0, 0, 0) });
                shot.hitList.Add(new HitTarget { targetId = target.machineId, cell = new Byte3(0, 1, 0) });
                DamageTests.Send(Network.Events.NetworkEvent.DestroyCube, shot.Serialize());

                Assert.Equal("FinishedReachedTutorialNode", fsm.ActiveStateName);
                Assert.True(GameStaticState.IsTutorialCompleted);
            });
        }
        finally
        {
            GameStaticState.IsTutorialCompleted = null;
        }
    }
}
