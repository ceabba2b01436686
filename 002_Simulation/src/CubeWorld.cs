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
    void __n3fdc9679486198fb88d61c1d(bool active) { SetGridActive(active); }
    void AddBlock(Byte3 position, Block block, GameObject cubeObject) { AddCube(position, block, cubeObject); }
    void UpdateCubeData(Byte3 position, Block block, GameObject cubeObject) { AddCube(position, block, cubeObject); }
    void __n4f8466760591976d3aca2415(Byte3 position, Block block, GameObject cubeObject) { AddCube(position, block, cubeObject); }
    void RemoveBlock(Byte3 position) { RemoveCube(position); }
    void __n2ea6b919970e42fa51db0673(Block hull) { AddPendingCube(hull); }
    void __n78a421c89d55ea9968ae2358(Block hull) { RemovePendingCube(hull); }
    int GetPendingCubeCount() { return GetPendingCubes().Count; }
    int __nf379d414beefbda63f57a230() { return GetActiveCount(); }
    CubeCell FindShardAtIndice(Int3 position) { return GetCubeEntry(position); }
    CubeCell GetCellAt(Int3 position) { return GetCubeEntry(position); }
    CubeCell GetCell(Int3 position) { return GetCubeEntry(position); }
    CubeCell GetCubeCell(Int3 position) { return GetCubeEntry(position); }
    CubeCell QueryPickupEntityView(Int3 position) { return GetCubeEntry(position); }
    CubeCell __n000a31492b7578ee053fc5cc(Int3 position) { return GetCubeEntry(position); }
    GameObject GetCube(Int3 position) { return GetCubeObject(position); }
    GameObject GetBlockObject(Int3 position) { return GetCubeObject(position); }
    GameObject GetGameObject(Int3 position) { return GetCubeObject(position); }
    GameObject __nb7587925e4df4076865c1210(Int3 position) { return GetCubeObject(position); }
    bool IsCellFree(Int3 position) { return !HasCube(position); }
    bool IsCubeIndexValid(Int3 position) { return IsInBounds(position); }
    bool __nc0fb6f4795d43417f723858e(Int3 position) { return IsInBounds(position); }
    Int3 GetCubeIndexFromHit(RaycastHit hit, int vectorFactor) { return GetCellFromHit(hit, vectorFactor); }
    HashSet<Block> GetAllBlocks() { return GetActiveBlocks(); }
    HashSet<Block> GetAllCubes() { return GetActiveBlocks(); }
    HashSet<Block> GetBlocks() { return GetActiveBlocks(); }
    HashSet<Block> GetCubes() { return GetActiveBlocks(); }
    HashSet<Block> GetCubeInstances() { return GetActiveBlocks(); }
    HashSet<Block> __n1642a4f6c62d88ea9103c37a() { return GetActiveBlocks(); }
    HashSet<Block> __nce383888137ff861b111cce0() { return GetActiveBlocks(); }
    void RegisterCubeAddedListener(Action<Byte3, CubeCell> listener) { CubeAddedHandler += listener; }
    void RegisterCubeRemovedListener(Action<Byte3, CubeCell> listener) { CubeRemovedHandler += listener; }
    void AddCubeRemovedListener(Action<Byte3, CubeCell> listener) { CubeRemovedHandler += listener; }
    HashSet<Block> Robots() { return GetActiveBlocks(); }
    CubeCell LookupRobot(Byte3 position) { return GetCubeEntry(position); }
    bool IsTipAttachmentLocation(Int3 position) { return HasCube(position); }
    Byte3 __n53c9b4464ed4a1c6ad980eb4() { return GetGridSize(); }
    void __na9581e985f808cfad7a8053b(Byte3 position, Block block, GameObject cubeObject) { AddCubeSilently(position, block, cubeObject); }
    MachineModel GetMachineModel() { return ExportModel(); }
    Vector3 GetMachineOffset(MachineModel model) { return ComputeModelOffset(model); }
    Vector3 CalculateMaxXZMaxOffsetOnMachine(MachineModel model) { return ComputeModelOffset(model); }
}
