/*
 * Request whose result carries no data, so its callback only signals that the game side handled
 * it; the caller's input travels with it.
 */
using System;
using UnityEngine;

namespace PlayMaker
{
    public class ResetTutorialRobotPlaymakerRequest : PlayMakerDataRequestBase<ResetTutorialRobotRequestInputParameters, ResetTutorialRobotPlaymakerRequestReturn>
    {
        /// <summary>
        /// The input object is passed in by the caller and returned unchanged by
        /// GetInputParameters.
        /// </summary>
        public ResetTutorialRobotPlaymakerRequest(ResetTutorialRobotRequestInputParameters inputParameters, Action<ResetTutorialRobotPlaymakerRequestReturn> callbackOnReturns) : base(inputParameters, callbackOnReturns) {}

    }

    public class ResetTutorialRobotPlaymakerRequestReturn : IPlaymakerRequestReturnResults
    {
        public ResetTutorialRobotPlaymakerRequestReturn()
        {
        }

        public void SetDefaultReturnResults()
        {
        }
    }
}
