/*
 * Updates the side panel with one cube. On entry the slot index from cubeSlotIndex is wrapped in
 * command parameters and dispatched, and the action finishes when the dispatcher reports
 * completion. The command's handler reads the index back by asking GetInputParameters for an int.
 */
using System;
using HutongGames.PlayMaker;

namespace PlayMaker
{
	[ActionCategory((ActionCategory)15)]
	[Tooltip("OPENCRATESCREEN: this node will update the side panel list with a single cube's information, you must provide the cube slot index as an input")]
	public class ReceiveSingleCubeNode : PlayMakerCustomNodeBase
	{
        public FsmInt cubeSlotIndex;

		public ReceiveSingleCubeNode()
			: base()
		{

		}

        public override void OnBegin()
		{
            // The index is copied once here, so later changes to cubeSlotIndex do not affect a
            // command already sent.
            ReceiveSingleCubeNodeInputParameters inputParameters = new ReceiveSingleCubeNodeInputParameters(this.cubeSlotIndex.Value);
			this.GetCommandsSetup().Dispatch(this.OnCommandExecutionFinished, inputParameters);
		}

        public void OnCommandExecutionFinished()
        {
            Finish();
        }

    }

    public class ReceiveSingleCubeNodeInputParameters : CommandParametersBase
    {
        private readonly int CubeSlotIndex;

        public ReceiveSingleCubeNodeInputParameters(int cubeIndex)
        {
            this.CubeSlotIndex = cubeIndex;
        }

        public T GetInputParameters<T>()
        {

            if (typeof(T) == typeof(int))
            {
                T result = (T) (object) this.CubeSlotIndex;
                return result;
            }

            // Only int is served; any other type throws.
            throw new Exception("no matching parameters types");
        }

    }

}
