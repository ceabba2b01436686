using UnityEngine;

internal interface SensorComponent2
{
    CubeFace cubeFace { get; }

    GameObject GetPrefab();
    string GetSoundEvent();
    CubeFace GetThrustDirection();
    CubeFace GetStrafeDirection();
    CubeFace GetPitchDirection();
}
