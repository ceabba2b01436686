/*
 * A state action that shows or hides the shortcut hints, running the command on entering the state
 * and finishing when it calls back.
 */
using HutongGames.PlayMaker;

namespace PlayMaker
{
	public class ToggleShortcutHintsVisibilityNode : PlayMakerCustomNodeBase
	{
		[Tooltip("shortcuts in top left of screen should be visible?"), UIHint(UIHint.FsmBool)]
		public FsmBool ShouldBeVisible;

		public override void OnBegin()
		{
			// Passes a new FsmBool built from the current value, so the command sees the flag as
			// it was here.
			ToggleShortcutHintsVisibilityCommandParameters arg = new ToggleShortcutHintsVisibilityCommandParameters((FsmBool)ShouldBeVisible.Value);
			GetCommandsSetup().Dispatch(OnCommandExecutionFinished, arg);
		}

		public void OnCommandExecutionFinished()
		{
			base.Finish();
		}
	}
}
