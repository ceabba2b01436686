/*
 * A state action that requests a reload of the tutorial robot with empty inputs and waits for the
 * answer before finishing.
 */
using HutongGames.PlayMaker;

namespace PlayMaker.Tutorial
{
	[Tooltip("reloads the tutorial robot after a reset."), ActionCategory("Tutorial")]
	public class ReloadTutorialRobotNode : PlayMakerCustomNodeBase
	{
		[Tooltip("optional")]
		public FsmEvent finished_event;

		public override void OnBegin()
		{
			ReloadTutorialRobotPlaymakerRequest request = new ReloadTutorialRobotPlaymakerRequest(new PlaymakerRequestEmptyInputParameters(), OnRequestResultReturned);
			GetRequestsSetup().Route(request);
		}

		public void OnRequestResultReturned(ReloadTutorialRobotPlaymakerRequestReturn result)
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
