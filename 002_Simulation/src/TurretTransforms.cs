using UnityEngine;

internal interface TurretTransforms
{
    Transform GetAimTransform();
    Transform GetAzimuthTransform();
    Transform GetElevationTransform();
    Transform GetSecondaryElevationTransform();
    Transform GetMuzzleTransform();
}
