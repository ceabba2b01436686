/*
 * Looks up whether the cube at a given index is premium and stores the answer in a boolean
 * variable. On entry the node reads inputIndex and sends it in a request, and the callback writes
 * IsPremium into cubeIsPremium before finishing.
 */
using System;
using HutongGames.PlayMaker;

namespace PlayMaker
{
    [ActionCategory(ActionCategory.Common)]
    [Tooltip("OPENCRATESCREEN: stores in the fsm boolean whether the input cube index is a premium node or not.")]
    public class GetCubeIsPremiumNode : PlayMakerCustomNodeBase
    {
        public FsmBool cubeIsPremium;
        public FsmInt inputIndex;

        #region PlayMaker overrides

        public override void OnBegin()
        {
            //the parameters
            GetCubeIsPremiumRequestInputParameters inputParameters = new GetCubeIsPremiumRequestInputParameters(inputIndex.Value);
            IPlayMakerDataRequest cubeIsPremiumRequest = new GetCubeIsPremiumRequest(inputParameters, OnRequestResultReturned);

            //send request for information
            GetRequestsSetup().Route(cubeIsPremiumRequest);
        }

        /// <summary>
        /// The node stays active until this callback runs; only then is the variable written and
        /// the node finished.
        /// </summary>
        public void OnRequestResultReturned(GetCubeIsPremiumRequestResult result)
        {
            cubeIsPremium.Value = result.IsPremium;

            this.Finish();
        }

        #endregion PlayMaker overrides
    }

    public class GetCubeIsPremiumRequest : PlayMakerDataRequestBase<GetCubeIsPremiumRequestInputParameters, GetCubeIsPremiumRequestResult>
    {
        public GetCubeIsPremiumRequest(GetCubeIsPremiumRequestInputParameters inInputParameters, Action<GetCubeIsPremiumRequestResult> requestCallback) : base(inInputParameters, requestCallback)
        {

        }
    }


    public class GetCubeIsPremiumRequestInputParameters : IPlaymakerRequestInputParameters
    {
        public int CubeIndex;

        public GetCubeIsPremiumRequestInputParameters(int inCubeIndex)
        {
            this.CubeIndex = inCubeIndex;
        }

        #region IPlaymakerRequestInputParameters implementation
        /// <summary>
        /// Clearing sets the index back to 0, the same value an explicit request for index 0 would
        /// carry.
        /// </summary>
        void IPlaymakerRequestInputParameters.Clear()
        {
            this.CubeIndex = 0;
        }
        #endregion IPlaymakerRequestInputParameters implementation
    }

    public class GetCubeIsPremiumRequestResult : IPlaymakerRequestReturnResults
    {
        /// <summary>
        /// False after empty construction and after SetDefaultReturnResults, so an unfilled result
        /// reports the cube as not premium.
        /// </summary>
        public bool IsPremium;

        #region IPlaymakerRequestReturnResults implementation
        public void SetDefaultReturnResults()
        {
            this.IsPremium = false;
        }
        #endregion IPlaymakerRequestReturnResults implementation

        public GetCubeIsPremiumRequestResult()
        {
            this.IsPremium = false;
        }

        public GetCubeIsPremiumRequestResult(bool inIsPremium)
        {
            this.IsPremium = inIsPremium;
        }
    }
}
