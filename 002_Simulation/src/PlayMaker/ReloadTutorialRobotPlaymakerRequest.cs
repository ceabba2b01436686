/*
 * Request with empty input and a result that carries no data, so routing it only tells the caller,
 * through the callback, that the game side handled it.
 */
using System;
using UnityEngine;

namespace PlayMaker
{
    public class ReloadTutorialRobotPlaymakerRequest : PlayMakerDataRequestBase<PlaymakerRequestEmptyInputParameters, ReloadTutorialRobotPlaymakerRequestReturn>
    {
        /// <summary>
        /// Unlike the other empty-input requests, the caller supplies the input object instead of
        /// null.
        /// </summary>
        public ReloadTutorialRobotPlaymakerRequest(PlaymakerRequestEmptyInputParameters inputParameters, Action<ReloadTutorialRobotPlaymakerRequestReturn> callbackOnReturns) : base(inputParameters, callbackOnReturns) {}
    }

    public class ReloadTutorialRobotPlaymakerRequestReturn : IPlaymakerRequestReturnResults
    {
        public ReloadTutorialRobotPlaymakerRequestReturn()
        {
        }

        public void SetDefaultReturnResults()
        {
        }
    }
}
