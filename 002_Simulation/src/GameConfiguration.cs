using Simulation.Hardware.Weapons;
using UnityEngine;

internal interface GameConfiguration
{
    GameObject CreateCube(CubeTypeID cubeType, Vector3 position, Quaternion rotation, TargetType targetType);

    GameObject GetUnlockCubeInstance(CubeTypeID cubeType, Vector3 position, Quaternion rotation, TargetType targetType) { return CreateCube(cubeType, position, rotation, targetType); }
    GameObject __nc66952419fa23a93242c9574(CubeTypeID cubeType, Vector3 position, Quaternion rotation, TargetType targetType) { return CreateCube(cubeType, position, rotation, targetType); }
}
