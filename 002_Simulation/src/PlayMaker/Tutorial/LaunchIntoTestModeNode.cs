/*
 * A state action that runs the test-mode launch command with no inputs and finishes once the
 * command calls back.
 */
using HutongGames.PlayMaker;

namespace PlayMaker.Tutorial
{
	[ActionCategory("Tutorial"), Tooltip("Force mothership to switch into test mode")]
	public class LaunchIntoTestModeNode : PlayMakerCustomNodeBase
	{
		public override void OnBegin()
		{
			LaunchIntoTestModeNodeInputParameters arg = new LaunchIntoTestModeNodeInputParameters();
			GetCommandsSetup().Dispatch(OnCommandExecutionFinished, arg);
		}

		public void OnCommandExecutionFinished()
		{
			base.Finish();
		}
	}
}
