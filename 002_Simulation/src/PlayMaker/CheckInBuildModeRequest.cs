/*
 * Declares a parameterless request asking whether the game is in build mode; its result holds one
 * flag that is false after empty construction or a reset to defaults, and the other constructor
 * sets it directly.
 */
using System;
using UnityEngine;

namespace PlayMaker
{
    public class CheckInBuildModeRequest : PlayMakerDataRequestBase<PlaymakerRequestEmptyInputParameters, CheckInBuildModeRequestReturn>
    {
        public CheckInBuildModeRequest(Action<CheckInBuildModeRequestReturn> requestCallback) : base(null, requestCallback)
        {

        }
    }

    public class CheckInBuildModeRequestReturn : IPlaymakerRequestReturnResults
    {
        public bool isInBuildMode;
        #region IPlaymakerRequestReturnResults implementation
        public void SetDefaultReturnResults()
        {
            isInBuildMode = false;
        }
        #endregion IPlaymakerRequestReturnResults implementation

        public CheckInBuildModeRequestReturn()
        {
            isInBuildMode = false;
        }

        public CheckInBuildModeRequestReturn(bool inIsInBuildMode)
        {
            isInBuildMode = inIsInBuildMode;
        }
    }
}
