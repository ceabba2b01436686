/*
 * A state action that hides the tutorial robot by running a command with no inputs, finishing when
 * the command calls back.
 */
using HutongGames.PlayMaker;

namespace PlayMaker.Tutorial
{
	[ActionCategory("Tutorial"), Tooltip("Force mothership to switch into test mode")]
	public class HideTutorialRobotNode : PlayMakerCustomNodeBase
	{
		public override void OnBegin()
		{
			HideTutorialRobotNodeInputParameters arg = new HideTutorialRobotNodeInputParameters();
			GetCommandsSetup().Dispatch(OnCommandExecutionFinished, arg);
		}

		public void OnCommandExecutionFinished()
		{
			base.Finish();
		}
	}
}
