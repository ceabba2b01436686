/*
 * A state action that requests a reset of the tutorial inventory cubes with empty inputs and waits
 * for the answer before finishing.
 */
using HutongGames.PlayMaker;

namespace PlayMaker.Tutorial
{
	[Tooltip("reset tutorial inventory cubes node"), ActionCategory("Tutorial")]
	public class ResetTutorialInventoryCubesNode : PlayMakerCustomNodeBase
	{
		[Tooltip("optional")]
		public FsmEvent finished_event;

		public override void OnBegin()
		{
			ResetTutorialInventoryPlaymakerRequest request = new ResetTutorialInventoryPlaymakerRequest(new PlaymakerRequestEmptyInputParameters(), OnRequestResultReturned);
			GetRequestsSetup().Route(request);
		}

		public void OnRequestResultReturned(ResetTutorialInventoryPlaymakerRequestReturn result)
		{
			// finished_event is optional: when set it is sent to the FSM before Finish; when left
			// unset, only Finish runs.
			if (finished_event != null)
			{
				base.Fsm.Event(finished_event);
			}
			Finish();
		}
	}
}
