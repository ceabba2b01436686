/*
 * Defines a node that, on entry, hands an empty parameter object to the command setup and finishes
 * once the command reports completion; the parameter object offers no inputs.
 */
using System;
using HutongGames.PlayMaker;

namespace PlayMaker
{
    [ActionCategory(ActionCategory.Common)]
    [Tooltip("OPENCRATESCREEN: this node advances to the next crate.")]
    public class AdvanceToNextCrateNode : PlayMakerCustomNodeBase
    {
        #region PlayMaker overrides

        public override void OnBegin()
        {
            //create new parameter object
            AdvanceToNextCrateNodeCommandParameters parameters = new AdvanceToNextCrateNodeCommandParameters();

            GetCommandsSetup().Dispatch(OnCommandExecutionFinished, parameters);
        }

        #endregion PlayMaker overrides

        #region Event Handling

        public void OnCommandExecutionFinished()
        {
            this.Finish();
        }

        #endregion Event Handling
    }

    public class AdvanceToNextCrateNodeCommandParameters : CommandParametersBase
    {
        #region CommandParametersBase implementation

        /// <summary>
        /// Throws for every requested type, so any command run with these parameters must not ask
        /// for input values.
        /// </summary>
        public T GetInputParameters<T>()
        {
            throw new Exception(ObfuscatedStrings.GetString(1517052722));
        }

        #endregion CommandParametersBase implementation
    }
}
