/*
 * Declares a parameterless request for the currently selected cube category and its result holder,
 * which starts at CubeCategory.None both when constructed empty and when reset to defaults.
 */
using System;
using UnityEngine;

namespace PlayMaker
{
    /// <summary>
    /// Passes null as input parameters to the base, since the request takes no input; the callback
    /// receives the filled result.
    /// </summary>
    public class CheckCurrentSelectedCategoryRequest : PlayMakerDataRequestBase<PlaymakerRequestEmptyInputParameters, CheckCurrentSelectedCategoryRequestReturn>
    {
        public CheckCurrentSelectedCategoryRequest(Action<CheckCurrentSelectedCategoryRequestReturn> requestCallback) : base(null, requestCallback)
        {

        }
    }

    public class CheckCurrentSelectedCategoryRequestReturn : IPlaymakerRequestReturnResults
    {
        public CubeCategory cubeCategorySelected;
        #region IPlaymakerRequestReturnResults implementation
        public void SetDefaultReturnResults()
        {
            cubeCategorySelected = CubeCategory.None;
        }
        #endregion IPlaymakerRequestReturnResults implementation

        public CheckCurrentSelectedCategoryRequestReturn()
        {
            cubeCategorySelected = CubeCategory.None;
        }

        public CheckCurrentSelectedCategoryRequestReturn(CubeCategory inCategorySelected)
        {
            cubeCategorySelected = inCategorySelected;
        }
    }
}
