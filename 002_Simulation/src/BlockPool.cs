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
    GameObject PlaceMirrorModeObject(Int3 gridPosition, Int3 adjacentPosition, Vector3 cubeUp, CubeTypeID blockType, Quaternion ghostRotation, ICubeCaster cubeCaster, Quaternion rotation);

    void AddBlockAddedListener(Action<Block> listener) { AddCubeAddedListener(listener); }
    void AddBlockPlacedListener(Action<Block> listener) { AddCubeAddedListener(listener); }
    void RemoveBlockAddedListener(Action<Block> listener) { RemoveCubeAddedListener(listener); }
    void RemoveBlockPlacedListener(Action<Block> listener) { RemoveCubeAddedListener(listener); }
    void AddBlockRemovedListener(Action<Block> listener) { AddCubeRemovedListener(listener); }
    void RemoveBlockRemovedListener(Action<Block> listener) { RemoveCubeRemovedListener(listener); }
    void ReleaseBlock(Block block) { DestroyCube(block); }
    void RemoveBlock(Block block) { DestroyCube(block); }
    void MoveWeapon(int cubeTypeIdValue) { DestroyActivableCubes(cubeTypeIdValue); }
}
