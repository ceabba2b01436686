/*
 * Fetches one cube's rarity for the FSM. On entry it routes a rarity request for the index in
 * inputIndex. The callback stores the returned CubeRarity in the cubeRarity enum variable and only
 * then finishes the action.
 */
using HutongGames.PlayMaker;
using Loot;


namespace PlayMaker
{
	[ActionCategory((ActionCategory)15)]
	[Tooltip("OPENCRATESCREEN: stores in the fsm string the rarity enum of the cube, according to the index provided, then fires the finish event.")]
	public class GetCubeRarityNode : PlayMakerCustomNodeBase
	{
        public FsmEnum cubeRarity;

        public FsmInt inputIndex;

		public GetCubeRarityNode()
			: base()
		{

		}

        public override void OnBegin()
        {
            GetCubeRarityRequestInputParameters inputParameters = new GetCubeRarityRequestInputParameters(this.inputIndex.Value);

            GetCubeRarityRequest request = new GetCubeRarityRequest(inputParameters, this.OnRequestResultReturned);
            this.GetRequestsSetup().Route(request);
        }

		public void OnRequestResultReturned(GetCubeRarityRequestResult result)
		{
				// CubeRarity.Undefined arrives here when the request ran without a result being
				// assigned.
				this.cubeRarity.Value = result.Rarity;
                this.Finish();
		}

    }
}
