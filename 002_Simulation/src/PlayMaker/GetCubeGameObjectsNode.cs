/*
 * Queries the cubes to show for the current crate and copies the answer into state-machine
 * variables. On entry the node sends a request with empty input; the callback copies the returned
 * objects into a fixed eight-slot array, stores the regular and premium slot counts plus their
 * sum, and finishes.
 */
using System;
using HutongGames.PlayMaker;

namespace PlayMaker
{
    [ActionCategory(ActionCategory.Common)]
    [Tooltip("OPENCRATESCREEN: fills in the corresponding game object array with gameobjects for the cubes to show")]
    public class GetCubeGameObjectsNode : PlayMakerCustomNodeBase
    {
        [ArrayEditor(VariableType.GameObject)]
        [Tooltip("output: cube gameobjects for the slots.")]
        public FsmArray gameObjectArray;
        [ArrayEditor(VariableType.GameObject)]
        [Tooltip("output: quantity of regular cube slots in this crate")]
        public FsmInt numRegularCubeSlotsInCrate;
        [ArrayEditor(VariableType.GameObject)]
        [Tooltip("output: quantity of premium cube slots in this crate")]
        public FsmInt numPremiumCubeSlotsInCrate;
        [ArrayEditor(VariableType.GameObject)]
        [Tooltip("output: the sum of both of the above")]
        public FsmInt numCubeSlotsInCrate;

        #region PlayMaker overrides

        public override void OnBegin()
        {
            //the parameters
            GetCubeGameObjectsRequestInputParameters inputParameters = new GetCubeGameObjectsRequestInputParameters();
            // The input object is passed to the base request, unlike the parameterless requests
            // that pass null.
            IPlayMakerDataRequest gameObjectsRequest = new GetCubeGameObjectsRequest(inputParameters, OnRequestResultReturned);
            //query cube information
            GetRequestsSetup().Route(gameObjectsRequest);
        }

        public void OnRequestResultReturned(GetCubeGameObjectsRequestReturnResult result)
        {
            //resize array
            gameObjectArray.Resize(8);

            //insert each element into the array (we may get less than the maximum number of elements - hence we must set null in the remaining gameobjects)
            int elements = result.cubeGameObjects.Length;
            // Slots beyond the returned objects are set to null and objects past index 7 are
            // dropped; for example, five objects fill slots 0 to 4 and leave 5 to 7 null.
            for (int i = 0; i < 8; i++)
            {
                if(i < elements)
                    gameObjectArray.Set(i, result.cubeGameObjects.GetValue(i));
                else
                    gameObjectArray.Set(i, null);
            }

            numRegularCubeSlotsInCrate.Value = result.numberOfRegularCubesInCrate;
            numPremiumCubeSlotsInCrate.Value = result.numberOfPremiumCubesInCrate;
            // The total is computed here rather than returned; for example, 3 regular and 2
            // premium slots give 5.
            numCubeSlotsInCrate.Value = result.numberOfRegularCubesInCrate + result.numberOfPremiumCubesInCrate;

            this.Finish();
        }

        #endregion PlayMaker overrides
    }

    public class GetCubeGameObjectsRequest : PlayMakerDataRequestBase<GetCubeGameObjectsRequestInputParameters, GetCubeGameObjectsRequestReturnResult>
    {
        public GetCubeGameObjectsRequest(GetCubeGameObjectsRequestInputParameters inInputParameters, Action<GetCubeGameObjectsRequestReturnResult> requestCallback) : base(inInputParameters, requestCallback)
        {

        }
    }

    /// <summary>
    /// Carries no input; Clear has nothing to reset.
    /// </summary>
    public class GetCubeGameObjectsRequestInputParameters : IPlaymakerRequestInputParameters
    {
        #region IPlaymakerRequestInputParameters implementation
        void IPlaymakerRequestInputParameters.Clear()
        {

        }
        #endregion IPlaymakerRequestInputParameters implementation
    }

    public class GetCubeGameObjectsRequestReturnResult : IPlaymakerRequestReturnResults
    {
        /// <summary>
        /// Kept as an untyped Array, so elements are read with GetValue; it defaults to null, and
        /// both counts reset to zero.
        /// </summary>
        public Array cubeGameObjects;
        public int numberOfRegularCubesInCrate;
        public int numberOfPremiumCubesInCrate;
        #region IPlaymakerRequestReturnResults implementation
        public void SetDefaultReturnResults()
        {
            cubeGameObjects = null;
            numberOfRegularCubesInCrate = 0;
            numberOfPremiumCubesInCrate = 0;
        }
        #endregion IPlaymakerRequestReturnResults implementation
    }
}
