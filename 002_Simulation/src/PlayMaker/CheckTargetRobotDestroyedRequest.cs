/*
 * Declares a parameterless request asking whether the target robot has been destroyed, and the
 * result type that carries the answer back to the callback.
 */
using System;
using UnityEngine;

namespace PlayMaker
{
    public class CheckTargetRobotDestroyedRequest : PlayMakerDataRequestBase<PlaymakerRequestEmptyInputParameters, CheckTargetRobotDestroyedRequestReturn>
    {
        public CheckTargetRobotDestroyedRequest(Action<CheckTargetRobotDestroyedRequestReturn> requestCallback) : base(null, requestCallback)
        {

        }
    }

    public class CheckTargetRobotDestroyedRequestReturn : IPlaymakerRequestReturnResults
    {
        /// <summary>
        /// Defaults to false in the empty constructor and in SetDefaultReturnResults, so a reset
        /// result reports the robot as not destroyed.
        /// </summary>
        public bool hasDestroyedTargetRobot;
        #region IPlaymakerRequestReturnResults implementation
        public void SetDefaultReturnResults()
        {
            hasDestroyedTargetRobot = false;
        }
        #endregion IPlaymakerRequestReturnResults implementation

        public CheckTargetRobotDestroyedRequestReturn()
        {
            hasDestroyedTargetRobot = false;
        }

        public CheckTargetRobotDestroyedRequestReturn(bool inHasDestroyedTargetRobot)
        {
            hasDestroyedTargetRobot = inHasDestroyedTargetRobot;
        }
    }
}
