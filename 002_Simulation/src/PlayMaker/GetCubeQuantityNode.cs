/*
 * Reads how many of one cube the player gets. On entry the index from inputIndex goes out in a
 * quantity request. When the router returns the result, its count is copied into cubeQuantity and
 * the action finishes.
 */
using HutongGames.PlayMaker;

namespace PlayMaker
{
	[ActionCategory((ActionCategory)15)]
	[Tooltip("OPENCRATESCREEN: stores in the fsm string the name of the cube, according to the index provided.")]
	public class GetCubeQuantityNode : PlayMakerCustomNodeBase
	{
        public FsmInt cubeQuantity;

        public FsmInt inputIndex;

		public GetCubeQuantityNode() : base()
		{
			
		}

        public override void OnBegin()
        {
            GetCubeQuantityRequestInputParameters inputParameters = new GetCubeQuantityRequestInputParameters(this.inputIndex.Value);

            GetCubeQuantityRequest request = new GetCubeQuantityRequest(inputParameters, this.OnRequestResultReturned);
            this.GetRequestsSetup().Route(request);
        }

        public void OnRequestResultReturned(GetCubeQuantityRequestResult result)
        {
            GetCubeQuantityRequestResult r = result;
            this.cubeQuantity.Value = r.Quantity;
            // Nothing else calls Finish, so the state stays active until this callback runs.
            this.Finish();
        }
    }
}
