using Simulation.Hardware.Weapons;
using UnityEngine;

internal interface GameConfiguration
{
    GameObject CreateCube(CubeTypeID cubeType, Vector3 position, Quaternion rotation, TargetType targetType);
}
