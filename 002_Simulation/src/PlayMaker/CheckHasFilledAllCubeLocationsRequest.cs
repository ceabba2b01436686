/*
 * Declares a parameterless request asking whether every cube location has been filled, with a
 * result that holds a single flag.
 */
using System;
using UnityEngine;

namespace PlayMaker
{
    public class CheckHasFilledAllCubeLocationsRequest : PlayMakerDataRequestBase<PlaymakerRequestEmptyInputParameters, CheckHasFilledAllCubeLocationsRequestReturn>
    {
        public CheckHasFilledAllCubeLocationsRequest(Action<CheckHasFilledAllCubeLocationsRequestReturn> requestCallback) : base(null, requestCallback)
        {

        }
    }

    public class CheckHasFilledAllCubeLocationsRequestReturn : IPlaymakerRequestReturnResults
    {
        /// <summary>
        /// False is the value from the field initializer, the empty constructor and
        /// SetDefaultReturnResults alike, so an unset result reads as not yet filled.
        /// </summary>
        public bool HasFilledAllLocations = false;
        #region IPlaymakerRequestReturnResults implementation
        public void SetDefaultReturnResults()
        {
            HasFilledAllLocations = false;
        }
        #endregion IPlaymakerRequestReturnResults implementation

        public CheckHasFilledAllCubeLocationsRequestReturn()
        {
            HasFilledAllLocations = false;
        }

        public CheckHasFilledAllCubeLocationsRequestReturn(bool inHasFilledAllLocations)
        {
            HasFilledAllLocations = inHasFilledAllLocations;
        }
    }
}
