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

    bool CanPlace(Vector3 position, Quaternion rotation,
                                                                       CubeTypeID cubeType);

    InvalidPlacementType GetPlacementError(Vector3 position, Quaternion rotation,
                                                                        CubeTypeID cubeType);

    bool HasFilledAllListedCubeLocations();

    void ResetGridSpotCubeNumberList();
}
