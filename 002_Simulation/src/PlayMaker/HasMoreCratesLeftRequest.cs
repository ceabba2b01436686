/*
 * Asks whether any crates remain and how many, in one round trip with no input; the game's answer
 * sets both fields together.
 */
using System;


namespace PlayMaker
{
    public class HasMoreCratesLeftRequest : PlayMakerDataRequestBase<PlaymakerRequestEmptyInputParameters, HasMoreCratesLeftRequestReturn>
    {
        public HasMoreCratesLeftRequest(Action<HasMoreCratesLeftRequestReturn> callbackOnReturns) : base(null, callbackOnReturns) {}

    }
    public class HasMoreCratesLeftRequestReturn : IPlaymakerRequestReturnResults
    {
        public bool HasMoreCrates;
        public int NumCratesLeft;

        public HasMoreCratesLeftRequestReturn()
        {
            // The defaults false and 0 agree, so a request executed without an assigned result
            // reads consistently as no crates left.
            this.HasMoreCrates = false;
            this.NumCratesLeft = 0;
        }

        public HasMoreCratesLeftRequestReturn(bool hasMoreCrates, int numCratesLeft)
        {
            this.HasMoreCrates = hasMoreCrates;
            this.NumCratesLeft = numCratesLeft;
        }

        public void SetDefaultReturnResults()
        {
            this.HasMoreCrates = false;
            this.NumCratesLeft = 0;
        }
    }
}
