using HutongGames.PlayMaker;

namespace PlayMaker.Tutorial
{
	[ActionCategory("Tutorial"), Tooltip("Spawns the enemy robots into test mode")]
	public class SpawnEnemyIntoTestModeNode : PlayMakerCustomNodeBase
	{
		public override void OnBegin()
		{
			SpawnEnemyIntoTestModeNodeParameters arg = new SpawnEnemyIntoTestModeNodeParameters();
			GetCommandsSetup().Dispatch(Finish, arg);
		}
	}
}
