/*
 * A state action that turns the award panel on or off: it passes its FsmBool variable to the
 * command and finishes the action when the command calls back.
 */
using HutongGames.PlayMaker;

namespace PlayMaker
{
	[ActionCategory(ActionCategory.Material), Tooltip("OPENCRATESCREEN: this node toggles the award Panel on or off")]
	public class ToggleAwardPanelNode : PlayMakerCustomNodeBase
	{
		[Tooltip("should side award be visible")]
		[UIHint(UIHint.FsmBool)]
		public FsmBool ShouldBeVisible;

		public override void OnBegin()
		{
			ToggleAwardPanelNodeCommandParameters arg = new ToggleAwardPanelNodeCommandParameters(ShouldBeVisible);
			GetCommandsSetup().Dispatch(OnCommandExecutionFinished, arg);
		}

		public void OnCommandExecutionFinished()
		{
			base.Finish();
		}
	}
}
