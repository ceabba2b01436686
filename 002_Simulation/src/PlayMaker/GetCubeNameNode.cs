/*
 * Looks up a cube's name for the crate-opening FSM. On entry it wraps the index from inputIndex in
 * a request and routes it. The state stays active until the router calls back, and then the name
 * is written to cubeName and the action finishes.
 */
using HutongGames.PlayMaker;
using Loot;

namespace PlayMaker
{
	[ActionCategory((ActionCategory)15)]
	[Tooltip("OPENCRATESCREEN: stores in the fsm string the name of the cube, according to the index provided")]
	public class GetCubeNameNode : PlayMakerCustomNodeBase
    {
        public FsmString cubeName;

        public FsmInt inputIndex;

		public GetCubeNameNode()
			: base()
		{

		}


        public override void OnBegin()
        {
            GetCubeNameRequestInputParameters inputParameters = new GetCubeNameRequestInputParameters(this.inputIndex.Value);

            IPlayMakerDataRequest request = new GetCubeNameRequest(inputParameters, this.OnRequestResultReturned);
            this.GetRequestsSetup().Route(request);
        }

        public void OnRequestResultReturned(GetCubeNameRequestResult result)
        {
            // The name is written before Finish, so the next state already sees it.
            this.cubeName.Value = result.CubeName;
            this.Finish();
        }

    }

}
