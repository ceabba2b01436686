/*
 * Asks the game for the current tutorial stage as an int, with no input parameters; the stage is 0
 * until a result is assigned and again after SetDefaultReturnResults.
 */
using System;
using UnityEngine;

namespace PlayMaker
{
    public class GetTutorialStagePlaymakerRequest : PlayMakerDataRequestBase<PlaymakerRequestEmptyInputParameters, GetTutorialStagePlaymakerRequestResult>
    {
        /// <summary>
        /// The input is null, as for the other requests that take no parameters.
        /// </summary>
        public GetTutorialStagePlaymakerRequest(Action<GetTutorialStagePlaymakerRequestResult> callbackOnReturns) : base(null, callbackOnReturns) {}

    }

    public class GetTutorialStagePlaymakerRequestResult : IPlaymakerRequestReturnResults
    {
        public int Stage;

        public GetTutorialStagePlaymakerRequestResult()
        {
            this.Stage = 0;
        }

        public GetTutorialStagePlaymakerRequestResult(int stage)
        {
            this.Stage = stage;
        }

        public void SetDefaultReturnResults()
        {
            this.Stage = 0;
        }
    }
}
