/*
 * Request with empty input and a result that carries no data, so its callback only signals that
 * the game side handled it.
 */
using System;
using UnityEngine;

namespace PlayMaker
{
    public class ResetTutorialInventoryPlaymakerRequest : PlayMakerDataRequestBase<PlaymakerRequestEmptyInputParameters, ResetTutorialInventoryPlaymakerRequestReturn>
    {
        /// <summary>
        /// The caller supplies the empty input object, so GetInputParameters returns it rather than
        /// null.
        /// </summary>
        public ResetTutorialInventoryPlaymakerRequest(PlaymakerRequestEmptyInputParameters inputParameters, Action<ResetTutorialInventoryPlaymakerRequestReturn> callbackOnReturns) : base(inputParameters, callbackOnReturns) {}
    }

    public class ResetTutorialInventoryPlaymakerRequestReturn : IPlaymakerRequestReturnResults
    {
        public ResetTutorialInventoryPlaymakerRequestReturn()
        {
        }

        public void SetDefaultReturnResults()
        {
        }
    }
}
