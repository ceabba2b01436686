/*
 * Carries a cube-name lookup: the input holds the cube index and the result holds the name. The
 * generic base keeps both and hands the result to the node's callback.
 */
using System;
using Loot;

namespace PlayMaker
{
    public class GetCubeNameRequest : PlayMakerDataRequestBase<GetCubeNameRequestInputParameters, GetCubeNameRequestResult>
	{
		public GetCubeNameRequest(GetCubeNameRequestInputParameters inputParameters, Action<GetCubeNameRequestResult> callbackOnReturns) : base(inputParameters, callbackOnReturns)
		{

		}

	}

    public class GetCubeNameRequestInputParameters : IPlaymakerRequestInputParameters
    {
        public int CubeIndex;

        public GetCubeNameRequestInputParameters(int cubeIndex)
        {
            this.CubeIndex = cubeIndex;
        }

        void IPlaymakerRequestInputParameters.Clear()
        {
            this.CubeIndex = 0;
        }
    }

    public class GetCubeNameRequestResult : IPlaymakerRequestReturnResults
    {
        public string CubeName;

        public GetCubeNameRequestResult()
        {
            // The base builds a result with this constructor before sending, so a request executed
            // before any result is assigned returns an empty name, never null.
            this.CubeName = "";
        }

        public GetCubeNameRequestResult(string name)
        {
            this.CubeName = name;
        }

        public void SetDefaultReturnResults()
        {
            // Resets to the same empty string as the constructor.
            this.CubeName = "";
        }
    }
}
