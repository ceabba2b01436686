/*
 * Carries the premium-status lookup: there is no input, and the single bool result starts as false
 * until the game assigns its answer.
 */
using System;

namespace PlayMaker
{
    public class GetPlayerIsPremiumRequest : PlayMakerDataRequestBase<PlaymakerRequestEmptyInputParameters, GetPlayerIsPremiumRequestResult>
    {
        /// <summary>
        /// The input is null, so handlers get null from GetInputParameters.
        /// </summary>
        public GetPlayerIsPremiumRequest(Action<GetPlayerIsPremiumRequestResult> callbackOnReturns) : base(null, callbackOnReturns)
        {
        }
    }

    public class GetPlayerIsPremiumRequestResult : IPlaymakerRequestReturnResults
    {
        public bool IsPremium;

        public GetPlayerIsPremiumRequestResult()
        {
            this.IsPremium = false;
        }

        public GetPlayerIsPremiumRequestResult(bool isPremiumPlayer)
        {
            this.IsPremium = isPremiumPlayer;
        }

        public void SetDefaultReturnResults()
        {
            this.IsPremium = false;
        }
    }
}
