/*
 * Carries a cube-rarity lookup from a cube index to a CubeRarity. Undefined is the value a request
 * holds until the game supplies a result. The inventory refresh node sends this same request.
 */
using System;
using Loot;

namespace PlayMaker
{
    public class GetCubeRarityRequest : PlayMakerDataRequestBase<GetCubeRarityRequestInputParameters, GetCubeRarityRequestResult>
	{
		public GetCubeRarityRequest(GetCubeRarityRequestInputParameters inputParameters, Action<GetCubeRarityRequestResult> callbackOnReturns) : base(inputParameters, callbackOnReturns)
		{

		}

	}

    public class GetCubeRarityRequestInputParameters : IPlaymakerRequestInputParameters
    {
        public int CubeIndex;

        public GetCubeRarityRequestInputParameters(int cubeIndex)
        {
            this.CubeIndex = cubeIndex;
        }

        void IPlaymakerRequestInputParameters.Clear()
        {
            // Clearing puts the index back to 0.
            this.CubeIndex = 0;
        }
    }

    public class GetCubeRarityRequestResult : IPlaymakerRequestReturnResults
    {
        public CubeRarity Rarity;

        public GetCubeRarityRequestResult()
        {
            // Undefined marks that no rarity was supplied, and SetDefaultReturnResults restores
            // the same value, so a fresh result and a reset one read alike.
            this.Rarity = CubeRarity.Undefined;
        }

        public GetCubeRarityRequestResult(CubeRarity rarity)
        {
            this.Rarity = rarity;
        }

        public void SetDefaultReturnResults()
        {
            this.Rarity = CubeRarity.Undefined;
        }
    }
}
