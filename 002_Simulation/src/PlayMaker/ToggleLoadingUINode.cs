/*
 * A state action that shows or hides the loading screen: it reads its flag once on entering the
 * state, runs the command, and finishes when the command calls back.
 */
using HutongGames.PlayMaker;

namespace PlayMaker
{
	[ActionCategory(ActionCategory.Material), Tooltip("OPENCRATESCREEN: this node turns the loading UI on or off.")]
	public class ToggleLoadingUINode : PlayMakerCustomNodeBase
	{
		public FsmBool setLoadingUIstatus;

		public override void OnBegin()
		{
			ToggleLoadingUICommandInputParameters arg = new ToggleLoadingUICommandInputParameters(setLoadingUIstatus.Value);
			GetCommandsSetup().Dispatch(OnCommandExecutionFinished, arg);
		}

		public void OnCommandExecutionFinished()
		{
			base.Finish();
		}
	}
}
