using System;
using UnityEngine;

internal interface BlockPool
{
    void AddCubeAddedListener(Action<Block> listener);
    void RemoveCubeAddedListener(Action<Block> listener);
    void AddCubeRemovedListener(Action<Block> listener);
    void RemoveCubeRemovedListener(Action<Block> listener);
    void DestroyCube(Block cubeInstance);
    void DestroyActivableCubes(int cubeTypeIdValue);
    void DestroyAllCubes();
    GameObject SpawnPlayerCubeAt(Int3 gridPosition, Int3 v, Vector3 hitPosition, CubeTypeID blockType, int rot, ICubeCaster cubeCaster, Quaternion rotation);
    GameObject PlaceMirrorModeObject(Int3 gridPosition, Int3 adjacentPosition, Vector3 cubeUp, CubeTypeID blockType, Quaternion ghostRotation, ICubeCaster cubeCaster, Quaternion rotation);
}
