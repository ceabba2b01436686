/*
 * Declares a parameterless flush request whose result carries no data; the callback's arrival is
 * the whole answer, and resetting to defaults has nothing to clear. The final-state node uses it
 * only to wait for completion.
 */
using System;
using UnityEngine;

namespace PlayMaker
{
    public class FlushLastCrateAndInventoryRequest : PlayMakerDataRequestBase<PlaymakerRequestEmptyInputParameters, FlushLastCrateAndInventoryRequestReturn>
    {
        public FlushLastCrateAndInventoryRequest(Action<FlushLastCrateAndInventoryRequestReturn> requestCallback) : base(null, requestCallback)
        {

        }
    }

    public class FlushLastCrateAndInventoryRequestReturn : IPlaymakerRequestReturnResults
    {
        public FlushLastCrateAndInventoryRequestReturn()
        {

        }
        #region IPlaymakerRequestReturnResults implementation
        public void SetDefaultReturnResults()
        {

        }
        #endregion IPlaymakerRequestReturnResults implementation
    }
}
