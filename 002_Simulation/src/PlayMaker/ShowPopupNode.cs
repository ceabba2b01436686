/*
 * A state action that shows or hides a popup tied to an inventory slot and a picked object. On
 * entering the state it packs the visibility flag, slot index and target into command parameters
 * and runs the command. The action finishes only when the command calls back.
 */
using HutongGames.PlayMaker;

namespace PlayMaker
{
	[ActionCategory(ActionCategory.Material), Tooltip("OPENCRATESCREEN: this node toggles the award Panel on or off")]
	public class ShowPopupNode : PlayMakerCustomNodeBase
	{
		[Tooltip("input parameter: whether the popup should be visible"), UIHint(UIHint.FsmBool)]
		public FsmBool shouldBeVisible;

		[Tooltip("input parameter: index of this slot: connect this up to the slot index passed in from cube manager..."), UIHint(UIHint.FsmInt)]
		public FsmInt inputSlotIndex;

		[Tooltip("input parameter: picked gameObject"), UIHint(UIHint.FsmGameObject)]
		public FsmGameObject targetObject;

		public override void OnBegin()
		{
			// The slot index and target object are read here; the flag goes in as the FsmBool
			// itself, and the parameters object takes its value on construction.
			ShowPopupNodeCommandParameters arg = new ShowPopupNodeCommandParameters(shouldBeVisible, inputSlotIndex.Value, targetObject.Value);
			GetCommandsSetup().Dispatch(OnCommandExecutionFinished, arg);
		}

		public void OnCommandExecutionFinished()
		{
			base.Finish();
		}
	}
}
