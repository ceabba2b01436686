/*
 * Polls, on each state-machine update, whether the crate screen may move on, and routes the answer
 * into one of two events. Each update builds a fresh request whose callback fires the true or
 * false event and finishes the node. The result type starts at false, so an unfilled result means
 * the node cannot proceed.
 */
using System;
using HutongGames.PlayMaker;

namespace PlayMaker
{
    [ActionCategory(ActionCategory.Common)]
    [Tooltip("OPENCRATESCREEN: node to determine whether the state machine can advance to the next node or not (because still waiting for the previous flush to complete)")]
    public class CanProceedToNextCrateNode : PlayMakerCustomNodeBase
    {
        public FsmEvent trueEvent;
        public FsmEvent falseEvent;

        #region PlayMaker overrides

        public override void OnBegin()
        {
        }

        /// <summary>
        /// A new request is issued on every update until the callback finishes the node, so
        /// repeated requests are expected while the answer stays false.
        /// </summary>
        public override void OnUpdate()
        {
            // build request to find out whether we are still flushing the previous crate.
            IPlayMakerDataRequest canProceedRequest = new CanProceedToNextCrateRequest(OnRequestResultReturned);
            GetRequestsSetup().Route(canProceedRequest);
        }

        public void OnRequestResultReturned(CanProceedToNextCrateRequestReturn result)
        {
            bool canProceed = result.CanProceed;
            if (canProceed)
            {
                // If the event for the current answer is unassigned, the node neither fires nor
                // finishes, and the next update asks again.
                if (null != trueEvent)
                {
                    this.Fsm.Event(trueEvent);
                    this.Finish();
                }
            }
            else if (null != falseEvent)
            {
                this.Fsm.Event(falseEvent);
                this.Finish();
            }
        }

        #endregion PlayMaker overrides
    }

    public class CanProceedToNextCrateRequest : PlayMakerDataRequestBase<PlaymakerRequestEmptyInputParameters, CanProceedToNextCrateRequestReturn>
    {
        public CanProceedToNextCrateRequest(Action<CanProceedToNextCrateRequestReturn> requestCallback) : base(null, requestCallback)
        {

        }
    }

    public class CanProceedToNextCrateRequestReturn : IPlaymakerRequestReturnResults
    {
        public bool CanProceed;
        #region IPlaymakerRequestReturnResults implementation
        public void SetDefaultReturnResults()
        {
            CanProceed = false;
        }
        #endregion IPlaymakerRequestReturnResults implementation

        public CanProceedToNextCrateRequestReturn()
        {
            CanProceed = false;
        }

        public CanProceedToNextCrateRequestReturn(bool inCanProceed)
        {
            CanProceed = inCanProceed;
        }
    }
}
