/*
 * Lets the crate screen build the next set of cube objects: the node wraps its layer-mask variable
 * in a parameter object, hands it to the command setup, and finishes when the command calls back.
 */
using System;
using HutongGames.PlayMaker;

namespace PlayMaker
{
    /// <summary>
    /// Holds the FsmInt itself rather than its number, so a command asking for int gets the mask
    /// value at the time it asks.
    /// </summary>
    public class GenerateNextSetOfGameObjectsCommandParameters : CommandParametersBase
    {
        // node properties
        private FsmInt newObjectLayersMaskProperty;

        public GenerateNextSetOfGameObjectsCommandParameters(FsmInt newObjectLayersMask)
        {
            newObjectLayersMaskProperty = newObjectLayersMask;
        }

        #region CommandParametersBase implementation

        /// <summary>
        /// Only int, returning the mask value, and FsmInt, returning the variable, are served; any
        /// other requested type throws.
        /// </summary>
        public T GetInputParameters<T>()
        {
            // in this custom node, only return the fields necessary
            if (typeof(T) == typeof(int))
            {
                return (T)(object)newObjectLayersMaskProperty.Value;
            }
            if (typeof(T) == typeof(FsmInt))
            {
                return (T)(object)newObjectLayersMaskProperty;
            }
            throw new Exception(ObfuscatedStrings.GetString(1517052640));
        }

        #endregion CommandParametersBase implementation


    }

    [ActionCategory(ActionCategory.Common)]
    [Tooltip("OPENCRATESCREEN: this node constructs the next set of game objects for a crate, and disposes of the previous ones if they exist.")]
    public class GenerateNextSetOfGameObjectsNode : PlayMakerCustomNodeBase
    {
        /// <summary>
        /// Edited as a layer choice; the stored integer is passed on unchanged as the mask the
        /// command receives.
        /// </summary>
        [UIHint(UIHint.Layer)]
        [Tooltip("Pick only from these layers - used to exclude undesired parts of the cube prefab")]
        public FsmInt newObjectLayersMask;

        #region PlayMaker overrides

        public override void OnBegin()
        {
            //create new parameter object
            GenerateNextSetOfGameObjectsCommandParameters parameters = new GenerateNextSetOfGameObjectsCommandParameters(newObjectLayersMask);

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
}
