using System;
using System.Collections.Generic;
using UnityEngine;

internal interface CubeWorld
{
    event Action<Byte3, CubeCell> CubeAddedHandler;
    event Action<Byte3, CubeCell> CubeRemovedHandler;

    void SetGridActive(bool active);
    Byte3 GetGridSize();
    Byte3 GetMachineSize();
    void AddCube(Byte3 position, Block block, GameObject cubeObject);
    void AddCubeSilently(Byte3 position, Block block, GameObject cubeObject);
    void RemoveCube(Byte3 cubeCoordinate);
    void SetCube(Byte3 position, Block block, GameObject cubeObject);
    CubeCell GetCubeEntry(Int3 position);
    CubeCell FindEntryByObject(GameObject toFind);
    GameObject GetCubeObject(Int3 position);
    bool HasCube(Int3 position);
    bool IsInBounds(Int3 position);
    Int3 GetCellFromHit(RaycastHit hit, int vectorFactor);
    HashSet<Block> GetPendingCubes();
    void AddPendingCube(Block hull);
    void RemovePendingCube(Block hull);
    int GetActiveCount();
    HashSet<Block> GetActiveBlocks();
    CubeCell GetCubeEntry(Byte3 position);
    MachineModel ExportModel();
    Vector3 ComputeModelOffset(MachineModel model);
}
