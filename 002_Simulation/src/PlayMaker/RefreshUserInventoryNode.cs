/*
 * On entry it sends the same cube-rarity request as the rarity node for the index in inputIndex.
 * When the router calls back, it stores the returned CubeRarity in cubeRarity and finishes.
 */
using HutongGames.PlayMaker;
using Loot;


namespace PlayMaker
{
    [ActionCategory((ActionCategory)15)]
    [Tooltip("OPENCRATESCREEN: force refresh the user's total cube inventory. does this just before hiding the screen to ensure cube inventory is correct.")]
    public class RefreshUserInventoryNode : PlayMakerCustomNodeBase
    {
        public FsmEnum cubeRarity;

        public FsmInt inputIndex;

        public RefreshUserInventoryNode()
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
            // Rarity is Undefined if no result was assigned before the request executed.
            this.cubeRarity.Value = result.Rarity;
            this.Finish();
        }

    }
}
