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

    HashSet<Block> Cubes { get { return GetActiveBlocks(); } }

    Byte3 GetSize() { return GetGridSize(); }
    void AddBlock(Byte3 position, Block block, GameObject cubeObject) { AddCube(position, block, cubeObject); }
    void UpdateCubeData(Byte3 position, Block block, GameObject cubeObject) { AddCube(position, block, cubeObject); }
    void RemoveBlock(Byte3 position) { RemoveCube(position); }
    int GetPendingCubeCount() { return GetPendingCubes().Count; }
    CubeCell FindShardAtIndice(Int3 position) { return GetCubeEntry(position); }
    CubeCell GetCellAt(Int3 position) { return GetCubeEntry(position); }
    CubeCell GetCell(Int3 position) { return GetCubeEntry(position); }
    CubeCell GetCubeCell(Int3 position) { return GetCubeEntry(position); }
    CubeCell QueryPickupEntityView(Int3 position) { return GetCubeEntry(position); }
    GameObject GetCube(Int3 position) { return GetCubeObject(position); }
    GameObject GetBlockObject(Int3 position) { return GetCubeObject(position); }
    GameObject GetGameObject(Int3 position) { return GetCubeObject(position); }
    bool IsCellFree(Int3 position) { return !HasCube(position); }
    bool IsCubeIndexValid(Int3 position) { return IsInBounds(position); }
    Int3 GetCubeIndexFromHit(RaycastHit hit, int vectorFactor) { return GetCellFromHit(hit, vectorFactor); }
    HashSet<Block> GetAllBlocks() { return GetActiveBlocks(); }
    HashSet<Block> GetAllCubes() { return GetActiveBlocks(); }
    HashSet<Block> GetBlocks() { return GetActiveBlocks(); }
    HashSet<Block> GetCubes() { return GetActiveBlocks(); }
    HashSet<Block> GetCubeInstances() { return GetActiveBlocks(); }
    void RegisterCubeAddedListener(Action<Byte3, CubeCell> listener) { CubeAddedHandler += listener; }
    void RegisterCubeRemovedListener(Action<Byte3, CubeCell> listener) { CubeRemovedHandler += listener; }
    void AddCubeRemovedListener(Action<Byte3, CubeCell> listener) { CubeRemovedHandler += listener; }
    HashSet<Block> Robots() { return GetActiveBlocks(); }
    CubeCell LookupRobot(Byte3 position) { return GetCubeEntry(position); }
    bool IsTipAttachmentLocation(Int3 position) { return HasCube(position); }
    MachineModel GetMachineModel() { return ExportModel(); }
    Vector3 GetMachineOffset(MachineModel model) { return ComputeModelOffset(model); }
    Vector3 CalculateMaxXZMaxOffsetOnMachine(MachineModel model) { return ComputeModelOffset(model); }
}
