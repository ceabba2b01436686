/*
 * Ends the crate screen's flow in two steps: it first sends a request to flush the last crate and
 * inventory, and only when that request returns does it run the final command, finishing the node
 * after the command completes. The flush result is ignored; only its arrival gates the final
 * command.
 */
using System;
using HutongGames.PlayMaker;

namespace PlayMaker
{
    [ActionCategory(ActionCategory.Common)]
    [Tooltip("Trigger when the final state is reached")]
    public class FinishedReachedStateNode : PlayMakerCustomNodeBase
    {
        #region PlayMaker overrides

        public override void OnBegin()
        {
            //In order to finish previous flush commands
            IPlayMakerDataRequest flushLastCrateAndInventoryRequest = new FlushLastCrateAndInventoryRequest(FinishCommandOnRequestReturned);
            GetRequestsSetup().Route(flushLastCrateAndInventoryRequest);
        }

        public void FinishCommandOnRequestReturned(FlushLastCrateAndInventoryRequestReturn ignore)
        {
            //create new parameter object
            FinishedReachedStateNodeInputParameters parameters = new FinishedReachedStateNodeInputParameters();

            GetCommandsSetup().Dispatch(OnFinalCommandExecutionFinished, parameters);
        }

        #endregion PlayMaker overrides

        #region Event Handling

        public void OnFinalCommandExecutionFinished()
        {
            this.Finish();
        }

        #endregion Event Handling
    }

    public class FinishedReachedStateNodeInputParameters : CommandParametersBase
    {
        #region CommandParametersBase implementation

        /// <summary>
        /// Every requested type throws, so the final command must not ask these parameters for
        /// input.
        /// </summary>
        public T GetInputParameters<T>()
        {
            throw new Exception(ObfuscatedStrings.GetString(1517052640));
        }

        #endregion CommandParametersBase implementation
    }
}
