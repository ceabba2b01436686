/*
 * Places cubes by position, rotation and CubeTypeID. CanPlace gives a yes or no for the same
 * inputs, GetPlacementError names the InvalidPlacementType, and IsBusy and Cancel expose and stop
 * the busy state.
 */
using UnityEngine;

internal interface CubeLocationService
{
    /// <summary>
    /// The force flag travels with the placement request; its effect is left to the implementer.
    /// </summary>
    void AddLocationToValidCubesList(Vector3 position, Quaternion rotation,
                                                                             CubeTypeID cubeType, bool force);

    bool __nf9a7220f6868efc9c50f7cde(Vector3 position, Quaternion rotation,
                                                                       CubeTypeID cubeType);

    InvalidPlacementType __nb896b4cee433c97c4bba8d18(Vector3 position, Quaternion rotation,
                                                                        CubeTypeID cubeType);

    bool HasFilledAllListedCubeLocations();

    void ResetGridSpotCubeNumberList();
}
