/*
 * A state action that signals the tutorial's final state is reached, running a command with no
 * inputs and finishing when it calls back.
 */
using HutongGames.PlayMaker;

namespace PlayMaker.Tutorial
{
	[ActionCategory("Tutorial"), Tooltip("Trigger when the final state is reached")]
	public class FinishedReachedTutorialNode : PlayMakerCustomNodeBase
	{
		public override void OnBegin()
		{
			FinishedReachedTutorialNodeInputParameters arg = new FinishedReachedTutorialNodeInputParameters();
			GetCommandsSetup().Dispatch(OnCommandExecutionFinished, arg);
		}

		public void OnCommandExecutionFinished()
		{
			base.Finish();
		}
	}
}
