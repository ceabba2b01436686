// The test-drive scene, loaded by the test map's name once the garage switches to the single-player world: the
// single-player root (GameInstaller2) with the robot the garage holds in the player's seat.
using Svelto.ServiceLayer;

public static class TestScene
{
    public static readonly string Name = ObfuscatedStrings.GetString(1517035133);

    public static void Load()
    {
        new RelationRegistrar().Create<LoadMachineMovementRequest, uint?>(null).SetAnswer(new ServiceAnswer<MachineMovementContext>(robot =>
            BattleSceneRoots.EnterBattle(BattleSceneRoots.Seat(Authentication.User.Instance().Username, 0, robot.machineModel.Serialize())))).Execute();
        BattleScene.Load("GameInstaller2", Program.FindBehaviour("GameInstaller2"));
    }
}
