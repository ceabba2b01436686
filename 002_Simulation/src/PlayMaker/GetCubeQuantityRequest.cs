/*
 * Carries a cube-quantity lookup: a cube index goes in and an int count comes back through the
 * generic base to the waiting node's callback.
 */
using System;


namespace PlayMaker
{
    public class GetCubeQuantityRequest : PlayMakerDataRequestBase<GetCubeQuantityRequestInputParameters, GetCubeQuantityRequestResult>
	{
		public GetCubeQuantityRequest(GetCubeQuantityRequestInputParameters inputParameters, Action<GetCubeQuantityRequestResult> callbackOnReturns) : base(inputParameters, callbackOnReturns)
		{
			
		}
	}

    public class GetCubeQuantityRequestInputParameters : IPlaymakerRequestInputParameters
    {
        public int CubeIndex;

        public GetCubeQuantityRequestInputParameters(int cubeIndex)
        {
            this.CubeIndex = cubeIndex;
        }

        void IPlaymakerRequestInputParameters.Clear()
        {
            this.CubeIndex = 0;
        }
    }

    public class GetCubeQuantityRequestResult : IPlaymakerRequestReturnResults
    {
        public int Quantity;

        public GetCubeQuantityRequestResult()
        {
            this.Quantity = 0;
        }

        /// <summary>
        /// The count arrives unsigned but is stored as int to match FsmInt; the unchecked cast
        /// keeps the low 32 bits, so 2147483648 arrives as -2147483648.
        /// </summary>
        public GetCubeQuantityRequestResult(uint quantity)
        {
            this.Quantity = (int) quantity;
        }

        public void SetDefaultReturnResults()
        {
            // Zero is the count a request reports when no result was assigned.
            this.Quantity = 0;
        }
    }
}
