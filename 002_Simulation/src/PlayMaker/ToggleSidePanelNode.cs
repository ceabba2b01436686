/*
 * A state action that shows or hides the side panel: it hands over its FsmBool variable itself, so
 * the value is read when the command asks, and finishes on callback.
 */
using HutongGames.PlayMaker;

namespace PlayMaker
{
	[ActionCategory(ActionCategory.Material), Tooltip("OPENCRATESCREEN: this node toggles the side panel on or off")]
	public class ToggleSidePanelNode : PlayMakerCustomNodeBase
	{
		[Tooltip("should side panel be visible")]
		[UIHint(UIHint.FsmBool)]
		public FsmBool ShouldBeVisible;

		public override void OnBegin()
		{
			ToggleSidePanelNodeCommandParameters arg = new ToggleSidePanelNodeCommandParameters(ShouldBeVisible);
			GetCommandsSetup().Dispatch(OnCommandExecutionFinished, arg);
		}

		public void OnCommandExecutionFinished()
		{
			base.Finish();
		}
	}
}
