/*
 * A state action that switches the editing tool mode to its enum input, running the command on
 * state entry and finishing when it calls back.
 */
using HutongGames.PlayMaker;

namespace PlayMaker.Tutorial
{
	[ActionCategory("Tutorial"), Tooltip("changes current tool mode")]
	public class ChangeToolModeNode : PlayMakerCustomNodeBase
	{
		public FsmEnum inputToolMode;

		public override void OnBegin()
		{
			ChangeToolModeNodeInputParameters obj = new ChangeToolModeNodeInputParameters(inputToolMode.Value);
			GetCommandsSetup().Dispatch(OnCommandExecutionFinished, obj);
		}

		public void OnCommandExecutionFinished()
		{
			base.Finish();
		}
	}
}
