/*
 * Branches the FSM on whether crates remain. On entry it routes a crates-left request, and the
 * callback copies the remaining count into numCratesRemaining, fires trueEvent or falseEvent and
 * finishes.
 */
using HutongGames.PlayMaker;

namespace PlayMaker
{
	[ActionCategory((ActionCategory)15)]
	[Tooltip("OPENCRATESCREEN: fires the true event if there are more crates to unlock, or the false event if there are not, then finishes.")]
	public class HasMoreCratesToUnlockNode : PlayMakerCustomNodeBase
	{
		public FsmEvent trueEvent;
		public FsmEvent falseEvent;
        public FsmInt numCratesRemaining;

		public HasMoreCratesToUnlockNode()
			: base()
		{

		}

        public override void OnBegin()
        {
            IPlayMakerDataRequest request = new HasMoreCratesLeftRequest(this.OnRequestResultReturned);
            this.GetRequestsSetup().Route(request);
        }

        public void OnRequestResultReturned(HasMoreCratesLeftRequestReturn result)
        {
            bool hasMoreCrates = result.HasMoreCrates;

            // Only the bool picks the event and NumCratesLeft is not consulted, so a result with
            // HasMoreCrates false and a count of 3 still fires falseEvent. The count is written first, so the next
            // state reads it.
            this.numCratesRemaining.Value = result.NumCratesLeft;
            if (hasMoreCrates)
            {
                this.Fsm.Event(this.trueEvent);
            }
            else
            {
                this.Fsm.Event(this.falseEvent);
            }

            this.Finish();
        }

    }
}
