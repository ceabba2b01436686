/*
 * Reads the current crate's category into a state-machine enum variable: the node sends a
 * parameterless request on entry, and the callback copies the returned category into crateEnum and
 * finishes the node.
 */
using System;
using Loot;
using HutongGames.PlayMaker;

namespace PlayMaker
{
    [ActionCategory(ActionCategory.Common)]
    [Tooltip("OPENCRATESCREEN: gets current crate type into the enum")]
    public class GetCrateTypeNode : PlayMakerCustomNodeBase
    {
        public FsmEnum crateEnum;

        #region PlayMaker overrides

        public override void OnBegin()
        {
            //create new run request
            GetCrateTypeRequest crateCategoryRequest = new GetCrateTypeRequest(OnRequestResultReturned);

            //send request
            GetRequestsSetup().Route(crateCategoryRequest);
        }

        /// <summary>
        /// Runs when the request setup returns the result; the node does not finish before this, so
        /// the state stays active until the category arrives.
        /// </summary>
        public void OnRequestResultReturned(GetCrateTypeRequestResult result)
        {
            //set output
            crateEnum.Value = result.Category;
            //we are done!
            this.Finish();
        }
        #endregion PlayMaker overrides
    }

    public class GetCrateTypeRequest : PlayMakerDataRequestBase<PlaymakerRequestEmptyInputParameters, GetCrateTypeRequestResult>
    {
        public GetCrateTypeRequest(Action<GetCrateTypeRequestResult> requestCallback) : base(null, requestCallback)
        {

        }
    }

    public class GetCrateTypeRequestResult : IPlaymakerRequestReturnResults
    {
        /// <summary>
        /// Undefined is the value both after empty construction and after SetDefaultReturnResults,
        /// so a result that was never filled in writes Undefined into the variable.
        /// </summary>
        public CrateCategory Category;
        #region IPlaymakerRequestReturnResults implementation
        public void SetDefaultReturnResults()
        {
            Category = CrateCategory.Undefined;
        }
        #endregion IPlaymakerRequestReturnResults implementation

        public GetCrateTypeRequestResult()
        {
            Category = CrateCategory.Undefined;
        }

        public GetCrateTypeRequestResult(CrateCategory inCategory)
        {
            Category = inCategory;
        }
    }
}
