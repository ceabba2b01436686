/*
 * Asks the game which cube is currently selected, with no input; the answer is a string that stays
 * empty until a result is assigned.
 */
using System;


namespace PlayMaker
{
    public class GetCurrentCubeSelectedPlaymakerRequest : PlayMakerDataRequestBase<PlaymakerRequestEmptyInputParameters, GetCurrentCubeSelectedPlaymakerRequestResult>
	{
		/// <summary>
		/// The input passed is null, so GetInputParameters on this request returns null and a
		/// handler must not read parameters from it.
		/// </summary>
		public GetCurrentCubeSelectedPlaymakerRequest(Action<GetCurrentCubeSelectedPlaymakerRequestResult> callbackOnReturns) : base(null, callbackOnReturns)
        {
		}
	}

    public class GetCurrentCubeSelectedPlaymakerRequestResult : IPlaymakerRequestReturnResults
    {
        public string currentCubeSelected;

        public GetCurrentCubeSelectedPlaymakerRequestResult()
        {
            this.currentCubeSelected = string.Empty;
        }
        public GetCurrentCubeSelectedPlaymakerRequestResult(string cubeType)
        {
            this.currentCubeSelected = cubeType;
        }

        public void SetDefaultReturnResults()
        {
            this.currentCubeSelected = string.Empty;
        }
    }
}
