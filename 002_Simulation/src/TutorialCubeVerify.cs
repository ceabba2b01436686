/*
 * Holds the tutorial's list of expected cube placements and checks builds against it.
 * AddLocationToValidCubesList fills the list and ResetGridSpotCubeNumberList empties it. CanPlace
 * accepts a placement that matches an entry, and GetPlacementError explains a rejection.
 * HasFilledAllListedCubeLocations reports whether the world has a cube at every listed spot.
 */
using System.Collections.Generic;
using Svelto.IoC;
using UnityEngine;

sealed class TutorialCubeVerify : CubeLocationService
{
    public TutorialCubeVerify()
    {
        _wasHit = new List<HitData>();
    }

    [Inject]
    internal CubeWorld GridServiceInjected { get; set; }

    /// <summary>
    /// An empty list returns true, because no listed location is missing.
    /// </summary>
    public bool HasFilledAllListedCubeLocations()
    {
        foreach (var hit in _wasHit)
        {
            if (GridServiceInjected.HasCube(hit.cubeCoordinates) == false)
            {
                return false;
            }
        }
        return true;
    }

    public bool CanPlace(Vector3 targetPosition, Quaternion rotation, CubeTypeID targetTypeId)
    {
        var intVec = new Int3(targetPosition);
        foreach (var hit in _wasHit)
        {
            if (hit.cubeTypeId == targetTypeId && hit.cubeCoordinates == intVec)
            {
                // Mirrored entries accept any rotation; other entries need the rotation to equal
                // the stored one.
                if (hit.isMirrored)
                {
                    return true;
                }
                else if (rotation == hit.cubeRotation)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Checks run in order. No entry at the position gives a wrong-location error, and no entry
    /// there with this type gives a wrong-type error. Anything else is reported as wrong
    /// orientation, so call this only after CanPlace fails.
    /// </summary>
    public InvalidPlacementType GetPlacementError(Vector3 targetPosition, Quaternion rotation, CubeTypeID targetTypeId)
    {
        var intVec = new Int3(targetPosition);
        
        bool hitCorrectPosition = false;

        foreach (var hit in _wasHit)
        {
            if (hit.cubeCoordinates == intVec)
            {
                hitCorrectPosition = true;
            }
        }

        if (!hitCorrectPosition)
        {
            return InvalidPlacementType.TutorialWrongGridLocation;
        }

        bool hitWrongCubeType = true;

        foreach (var hit in _wasHit)
        {
            if (hit.cubeCoordinates == intVec && hit.cubeTypeId == targetTypeId)
            {
                hitWrongCubeType = false;
            }
        }
        if (hitWrongCubeType)
        {
            return InvalidPlacementType.TutorialWrongCubeType;
        }
        return InvalidPlacementType.TutorialWrongOrientation;

    }

    public void ResetGridSpotCubeNumberList()
    {
        _wasHit.Clear();
    }

    public void AddLocationToValidCubesList(Vector3 blockedPosition, Quaternion rotation, CubeTypeID targetTypeId, bool hitSelf)
    {
        // Duplicates are allowed; each added entry is one more place where a match can succeed.
        var newHit = new HitData(blockedPosition, rotation, targetTypeId, hitSelf);
        _wasHit.Add(newHit);
    }

    sealed internal class HitData
    {
        public readonly Int3 cubeCoordinates;
        public readonly Quaternion cubeRotation;
        public bool isMirrored;
        public readonly CubeTypeID cubeTypeId;

        public HitData(Vector3 blockedPosition, Quaternion rotation, CubeTypeID cubeTypeId, bool isMirrored)
        {
            this.cubeCoordinates = new Int3(blockedPosition);
            this.cubeRotation = rotation;
            this.cubeTypeId = cubeTypeId;
            this.isMirrored = isMirrored;
        }
    }

    List<HitData> _wasHit;
}
