/*
 * Asks the game how many crates are still unopened, with no input parameters; the count comes back
 * as an int.
 */
using System;


namespace PlayMaker
{
    public class GetNumCratesRemainingRequest : PlayMakerDataRequestBase<PlaymakerRequestEmptyInputParameters, GetNumCratesRemainingRequestResult>
	{
		public GetNumCratesRemainingRequest(Action<GetNumCratesRemainingRequestResult> callbackOnReturns) : base(null, callbackOnReturns) {}

	}
    public class GetNumCratesRemainingRequestResult : IPlaymakerRequestReturnResults
    {
        public int Count;

        public GetNumCratesRemainingRequestResult()
        {
            // Zero is both the starting value and the reset value, so an unanswered request reads
            // as no crates left.
            this.Count = 0;
        }

        public GetNumCratesRemainingRequestResult(int count)
        {
            this.Count = count;
        }

        public void SetDefaultReturnResults()
        {
            this.Count = 0;
        }
    }
}
