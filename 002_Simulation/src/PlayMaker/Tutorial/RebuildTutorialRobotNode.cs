/*
 * A state action that runs the tutorial robot rebuild command with no inputs and finishes once it
 * calls back.
 */
using HutongGames.PlayMaker;

namespace PlayMaker.Tutorial
{
	[ActionCategory("Tutorial"), Tooltip("Force mothership to switch into test mode")]
	public class RebuildTutorialRobotNode : PlayMakerCustomNodeBase
	{
		public override void OnBegin()
		{
			RebuildTutorialRobotNodeInputParameters arg = new RebuildTutorialRobotNodeInputParameters();
			GetCommandsSetup().Dispatch(OnCommandExecutionFinished, arg);
		}

		public void OnCommandExecutionFinished()
		{
			base.Finish();
		}
	}
}
