/*
 * Places, mirrors and removes blocks on a cube grid and notifies listeners of each change. A
 * placement first checks that the block at the neighbouring cell has a connection point facing the
 * hit and that the type's occlusion test passes. It then adds at an empty in-bounds target cell,
 * first moving every active block by a shift taken from the caster's displacement when the ghost
 * intersects the floor and a block sits at the neighbour. Adding builds and snaps the object,
 * wraps it in a Block, records it and raises the added event; removal clears the cell and recycles
 * the object.
 */
using System;
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using Svelto.IoC;
using UnityEngine;

sealed class CubeManager : BlockPool
{
    CubeWorld _cubeWorld;
    ConfigProvider _cubeTypes;
    GameConfiguration _cubeFactory;
    GridMover _cubeOccupancy;
    CameraRig _cubeStatistics;
    GameObjectPool _objectPool;
    ColorSelectionModel _weaponCatalog;
    /// <summary>
    /// Scratch list reused by DestroyActivableCubes: matching blocks are gathered here first and
    /// destroyed afterwards, so no block is destroyed while the active set is being enumerated.
    /// </summary>
    FasterList<Block> _cachedCubeList = new FasterList<Block>();

    /// <summary>
    /// These start as empty delegates so they can be raised without a null check, even after every
    /// listener has been removed.
    /// </summary>
    Action<Block> onSimulationCubeAdded = delegate {};
    Action<Block> onSimulationCubeDestroyed = delegate {};
    Action onSimulationCubesMassDestroyed = delegate {};

    public void AddCubeAddedListener(Action<Block> listener) { onSimulationCubeAdded += listener; }
    public void RemoveCubeAddedListener(Action<Block> listener) { onSimulationCubeAdded -= listener; }
    public void AddCubeRemovedListener(Action<Block> listener) { onSimulationCubeDestroyed += listener; }
    public void RemoveCubeRemovedListener(Action<Block> listener) { onSimulationCubeDestroyed -= listener; }
    public void AddClearedListener(Action listener) { onSimulationCubesMassDestroyed += listener; }
    public void RemoveClearedListener(Action listener) { onSimulationCubesMassDestroyed -= listener; }

    [Inject] internal CubeWorld CubeWorld { private get { return _cubeWorld; } set { _cubeWorld = value; } }
    [Inject] internal ConfigProvider CubeTypes { private get { return _cubeTypes; } set { _cubeTypes = value; } }
    [Inject] internal GameConfiguration CubeFactory { private get { return _cubeFactory; } set { _cubeFactory = value; } }
    [Inject] internal GridMover CubeOccupancy { private get { return _cubeOccupancy; } set { _cubeOccupancy = value; } }
    [Inject] internal CameraRig CubeStatistics { private get { return _cubeStatistics; } set { _cubeStatistics = value; } }
    /// <summary>
    /// Unlike the five properties above, these two can be read by other code, and only their
    /// setters are private.
    /// </summary>
    [Inject] internal GameObjectPool ObjectPool { get { return _objectPool; } private set { _objectPool = value; } }
    [Inject] internal ColorSelectionModel WeaponCatalog { get { return _weaponCatalog; } private set { _weaponCatalog = value; } }

    #region Validation

    /// <summary>
    /// These are the same two gates that open SpawnPlayerCubeAt; v is the neighbouring cell whose
    /// block must offer a connection toward hitPosition.
    /// </summary>
    public bool CanPlaceCube(Int3 gridPosition, Int3 v, Vector3 hitPosition, CubeTypeID blockType)
    {
        return IsCubeInsideGrid(v, hitPosition) && IsCubeInsideModelFromHit(hitPosition, blockType);
    }

    /// <summary>
    /// Runs only the block type's occlusion test and skips the neighbour connection check.
    /// </summary>
    public bool CanPlaceCube(Vector3 hitPosition, CubeTypeID blockType)
    {
        return IsCubeInsideModelFromHit(hitPosition, blockType);
    }

    /// <summary>
    /// Both tests require gridPosition to be in bounds and empty, and TryAdjustPosition succeeds
    /// for every such cell, so this is true exactly for an in-bounds empty cell. The occupancy
    /// check that spawning makes after a shift is not done here.
    /// </summary>
    public bool CalculateIfPositionIsPlaceable(Int3 gridPosition, ICubeCaster cubeCaster)
    {
        Int3 v;
        return IsOutOfBoundsForTipAttachement(gridPosition, cubeCaster) || TryAdjustPosition(gridPosition, out v, cubeCaster);
    }

    /// <summary>
    /// Only checks that the cell taken from the hit with offset 1 lies inside the grid.
    /// </summary>
    public bool CanPlaceOnRaycast(RaycastHit hit, CubeTypeID blockType)
    {
        Int3 cubeIndexFromHit = CubeWorld.GetCellFromHit(hit, 1);
        return CubeWorld.IsInBounds(cubeIndexFromHit);
    }
    #endregion

    #region Cube Add

    public GameObject SpawnPlayerCubeAt(Int3 gridPosition, Int3 v, Vector3 hitPosition, CubeTypeID blockType, int rot, ICubeCaster cubeCaster, Quaternion rotation)
    {
        // A neighbour below the floor or an empty neighbour cell passes the first test; if either
        // test fails, the method returns null.
        if (IsCubeInsideGrid(v, hitPosition) && IsCubeInsideModelFromHit(hitPosition, blockType))
        {
            // For an in-bounds empty cell with the ghost clear of the floor, the cube is added at
            // gridPosition as given.
            if (IsOutOfBoundsForTipAttachement(gridPosition, cubeCaster))
                return RequestAddCube(gridPosition, hitPosition, blockType, rot, TargetType.Player, rotation);

            Int3 v2;
            // Reached only for an in-bounds empty cell whose ghost intersects the floor; v2 then
            // becomes the caster's displacement.
            if (TryAdjustPosition(gridPosition, out v2, cubeCaster))
            {
                Int3 shift = GetShiftedCheckedValue(v2);
                HashSet<Block> cubes = CubeWorld.GetActiveBlocks();
                // shift brings the displaced extent back into the grid. Placement goes ahead only
                // if all active blocks would land on free cells; otherwise the method returns
                // null.
                if (CubeOccupancy.AllCellsFree(cubes, shift))
                {
                    GameObject gameObject = CubeWorld.GetCubeObject(v);
                    // The blocks, and the target with them, move only when a block occupies v. For
                    // example, shift (0,1,0) turns gridPosition (3,0,2) into (3,1,2). With no
                    // block at v, the cube is added at the original cell and nothing moves.
                    if (gameObject != null)
                    {
                        CubeOccupancy.MoveBlocks(cubes, shift);
                        gridPosition += shift;
                    }
                    return RequestAddCube(gridPosition, hitPosition, blockType, rot, TargetType.Player, rotation);
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Follows the same flow as SpawnPlayerCubeAt, but takes the type from WeaponCatalog and passes
    /// its GetCount value as the rotation step in degrees.
    /// </summary>
    public GameObject SpawnWeaponCubeAt(Int3 gridPosition, Int3 v0, Vector3 hitPosition, ICubeCaster cubeCaster, Quaternion rotation)
    {
        if (IsCubeInsideGrid(v0, hitPosition) && IsCubeInsideModelFromHit(hitPosition, WeaponCatalog.GetCubeType()))
        {
            if (IsOutOfBoundsForTipAttachement(gridPosition, cubeCaster))
                return RequestAddCube(gridPosition, hitPosition, WeaponCatalog.GetCubeType(), WeaponCatalog.GetCount(), TargetType.Player, rotation);

            Int3 v2;
            if (TryAdjustPosition(gridPosition, out v2, cubeCaster))
            {
                Int3 v = GetShiftedCheckedValue(v2);
                HashSet<Block> instanceData = CubeWorld.GetActiveBlocks();
                if (CubeOccupancy.AllCellsFree(instanceData, v))
                {
                    GameObject cubeObject = CubeWorld.GetCubeObject(v0);
                    if (cubeObject != null)
                    {
                        CubeOccupancy.MoveBlocks(instanceData, v);
                        gridPosition += v;
                    }
                    return RequestAddCube(gridPosition, hitPosition, WeaponCatalog.GetCubeType(), WeaponCatalog.GetCount(), TargetType.Player, rotation);
                }
            }
        }
        return null;
    }

    public GameObject PlaceMirrorModeObject(Int3 gridPosition, Int3 adjacentPosition, Vector3 cubeUp, CubeTypeID blockType, Quaternion ghostRotation, ICubeCaster cubeCaster, Quaternion rotation)
    {
        Byte3 gridSize = CubeWorld.GetGridSize();
        // Reflects the cell across the grid's x centre while y and z stay: with width 10, x = 2
        // maps to 7. On an odd width the middle column maps to itself and returns null, as does an
        // occupied mirrored cell.
        Int3 mirroredPosition = new Int3(gridSize.x - 1 - gridPosition.x, gridPosition.y, gridPosition.z);
        if (mirroredPosition == gridPosition || CubeWorld.GetCubeObject(mirroredPosition) != null)
            return null;

        Int3 mirroredAdjacent = new Int3(gridSize.x - 1 - adjacentPosition.x, adjacentPosition.y, adjacentPosition.z);
        Vector3 mirroredUp = new Vector3(-cubeUp.x, cubeUp.y, cubeUp.z);
        // Negating y and z reflects the rotation in the same plane as the x flip; the extra
        // rotation step is fixed at 0 for the mirrored copy.
        Quaternion mirroredRotation = new Quaternion(rotation.x, -rotation.y, -rotation.z, rotation.w);
        return SpawnPlayerCubeAt(mirroredPosition, mirroredAdjacent, mirroredUp, blockType, 0, cubeCaster, mirroredRotation);
    }

    /// <summary>
    /// For each axis, returns the offset that brings an out-of-range displacement back to the
    /// nearest edge cell, and 0 for in-range values. With size 10, -2 gives +2 (landing on 0), 11
    /// gives 10 - 12 = -2 (landing on 9), and 5 gives 0.
    /// </summary>
    Int3 GetShiftedCheckedValue(Int3 displacement)
    {
        Vector3 shift = Vector3.zero;
        Byte3 gridSize = CubeWorld.GetGridSize();
        if (displacement.x < 0f)
            shift.x = displacement.x * -1f;
        else if (displacement.x >= gridSize.x)
            shift.x = gridSize.x - (displacement.x + 1f);

        if (displacement.y < 0f)
            shift.y = displacement.y * -1f;
        else if (displacement.y >= gridSize.y)
            shift.y = gridSize.y - (displacement.y + 1f);

        if (displacement.z < 0f)
            shift.z = displacement.z * -1f;
        else if (displacement.z >= gridSize.z)
            shift.z = gridSize.z - (displacement.z + 1f);

        return new Int3(shift);
    }
    #endregion

    #region Cube Destroy

    /// <summary>
    /// Reads the object recorded at the cell taken from the hit with offset -1.
    /// </summary>
    public GameObject GetCubeObjectAt(RaycastHit hit)
    {
        Int3 cubeIndex = CubeWorld.GetCellFromHit(hit, -1);
        return CubeWorld.GetCubeObject(cubeIndex);
    }

    /// <summary>
    /// The block's cell is cleared and its object recycled before listeners hear of it; the type is
    /// released to the statistics last.
    /// </summary>
    public void DestroyCube(Block cubeInstance) {

        CubeTypeID blockType = GetCubeBlockTypeAndDestory(cubeInstance);

        onSimulationCubeDestroyed(cubeInstance);

        CubeStatistics.ReleaseOne(blockType);
    }

    /// <summary>
    /// The object is read before the cell is written with a null block and object, then handed to
    /// the pool. The returned type comes from the block's own persistent data.
    /// </summary>
    CubeTypeID GetCubeBlockTypeAndDestory(Block cubeToDestroy)
    {
        GameObject toBeDestroyed = CubeWorld.GetCubeObject(cubeToDestroy.position);
        CubeWorld.AddCube(cubeToDestroy.position, null, null);

        ObjectPool.Recycle(toBeDestroyed);

        CubeTypeID blockID = cubeToDestroy.GetPersistentCubeData().cubeType;
        return blockID;
    }

    public void DestroyAllCubes()
    {
        // Copies the active set first so that removal does not run during its enumeration. Unlike
        // DestroyCube, this raises no per-block event and releases nothing from the statistics. A
        // single cleared event fires, and only if at least one block existed.
        var cubes = new List<Block>(CubeWorld.GetActiveBlocks());

        for (int i = 0; i < cubes.Count; i++)
        {
            Block currentCube = cubes [i];

            GetCubeBlockTypeAndDestory(currentCube);
        }

        if (cubes.Count > 0)
        {
            onSimulationCubesMassDestroyed();
        }
    }

    /// <summary>
    /// Copies the active set, then destroys each block through DestroyCube, so every block raises
    /// its own event and releases its type.
    /// </summary>
    public void DestroyEachCube()
    {
        var cubes = new List<Block>(CubeWorld.GetActiveBlocks());

        foreach (Block currentCube in cubes)
        {
            DestroyCube(currentCube);
        }
    }

    public void DestroyActivableCubes(int cubeTypeIdValue)
    {
        _cachedCubeList.Clear();

        HashSet<Block> cubeInstances = CubeWorld.GetActiveBlocks();
        HashSet<Block>.Enumerator hashSetEnumerator = cubeInstances.GetEnumerator();
        Block currentCube;
        PersistentCubeData persistentCubeData;
        while (hashSetEnumerator.MoveNext())
        {
            currentCube = hashSetEnumerator.Current;
            persistentCubeData = currentCube.GetPersistentCubeData();
            // Matches only blocks whose item descriptor exists, is activable and has a group id
            // equal to cubeTypeIdValue.
            if (persistentCubeData.itemDescriptor != null && persistentCubeData.itemDescriptor.isActivable && EntityGroupMapper.GetGroupId(persistentCubeData.itemDescriptor) == cubeTypeIdValue)
            {
                _cachedCubeList.Add(currentCube);
            }
        }

        var cubeToDestroy = _cachedCubeList.GetEnumerator();
        while (cubeToDestroy.MoveNext())
        {
            DestroyCube(cubeToDestroy.Current);
        }
    }

    #endregion

    #region Calculate Cube Placement

    /// <summary>
    /// Tests hitPosition against the persistent data of the requested type.
    /// </summary>
    bool IsCubeInsideModelFromHit(Vector3 hitPosition, CubeTypeID blockType)
    {
        PersistentCubeData data = CubeTypes.TryGetCubeTypeData(blockType).cubeData;
        return CubeExtensions.IsOccludingBoundary(data, hitPosition);
    }

    /// <summary>
    /// Returns true, allowing placement, when the cell is below the floor, has no entry, or its
    /// object has no transform. Otherwise it asks the occupying block for a connection point facing
    /// position.
    /// </summary>
    private bool IsCubeInsideGrid(Int3 gridPosition, Vector3 position)
    {
        if (IsBelowFloor(gridPosition))
            return true;

        CubeCell cubeInstance = CubeWorld.GetCubeEntry(gridPosition);

        if (cubeInstance == null)
            return true;

        Transform cubeTransform = cubeInstance.GetGameObject().transform;

        if (cubeTransform != null)
        {
            Quaternion localRotation = CubeCellState.GetOrientation(cubeInstance.GetBlock().Orientation);
            // Takes the offset from the block's stored position to the queried cell and turns it
            // into the block's unrotated frame with the inverse orientation. For example, if the
            // entry for cell (3,1,2) holds a block positioned at (3,0,2), the offset is (0,1,0)
            // before rotation.
            Vector3 r = Quaternion.Inverse(localRotation) * (gridPosition - new Int3(cubeInstance.GetPosition())).ToVector3();

            return CubeExtensions.HasConnectionPointFacing(cubeInstance.GetBlock().GetPersistentCubeData(), cubeTransform.rotation, position, r);
        }

        return true;
    }

    private bool IsBelowFloor(Int3 v)
    {
        return v.y < 0;
    }

    /// <summary>
    /// True only for an in-bounds cell with no cube while the caster's ghost does not intersect the
    /// floor; false in every other case.
    /// </summary>
    bool IsOutOfBoundsForTipAttachement(Int3 v, ICubeCaster cubeCaster)
    {
        if (CubeWorld.IsInBounds(v))
        {
            bool flag = !CubeWorld.HasCube(v);
            if (flag)
            {
                return !cubeCaster.ghostIntersectsFloor;
            }
        }
        return false;
    }

    /// <summary>
    /// On failure, v stays a default Int3; on success, it carries the caster's displacement
    /// whatever its value.
    /// </summary>
    bool TryAdjustPosition(Int3 gridPosition, out Int3 v, ICubeCaster cubeCaster)
    {
        v = new Int3();
        if (CubeWorld.IsInBounds(gridPosition) && !CubeWorld.HasCube(gridPosition))
        {
            v = cubeCaster.displacement;
            return true;
        }
        return false;
    }
    #endregion

    #region Create Cubes Calls

    GameObject RequestAddCube(Int3 gridPosition, Vector3 hitPosition, CubeTypeID toAdd, int rotation, TargetType targetType, Quaternion rotationQuat)
    {
        // An unknown type id produces no object and returns null; a known one narrows the cell to
        // Byte3.
        if (CubeTypes.ContainsCubeTypeId(toAdd))
            return RequestAddCube((Byte3)gridPosition, toAdd, rotation, rotationQuat, targetType);

        return null;
    }

    /// <summary>
    /// Creates the requested Cube and Adds it to the required data sections
    /// </summary>
    GameObject RequestAddCube(Byte3 toAddPos, CubeTypeID toAdd, int rotation, Quaternion rotationQuat, TargetType targetType)
    {
        // The factory places the object at the world position of the cell for the given target
        // type.
        GameObject gameObject = CubeFactory.CreateCube(toAdd, GridConversion.ByteToWorldPosition(toAddPos, targetType), rotationQuat, targetType);

        Vector3 position = gameObject.transform.position;
        var eulerAngles = gameObject.transform.rotation.eulerAngles;
        // Snaps the object. Position goes to the nearest 0.1 unit: 1.234 becomes 12.34, then 12,
        // then 1.2. Each Euler angle goes to the nearest 90 degrees: 87.6 divides to 0.973, rounds
        // to 1 and gives 90.
        position *= 10f;
        position.Set(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.y), Mathf.RoundToInt(position.z));
        gameObject.transform.position = new Vector3(position.x / 10f, position.y / 10f, position.z / 10f);
        eulerAngles.x = Mathf.RoundToInt(eulerAngles.x / 90f);
        eulerAngles.y = Mathf.RoundToInt(eulerAngles.y / 90f);
        eulerAngles.z = Mathf.RoundToInt(eulerAngles.z / 90f);
        gameObject.transform.rotation = Quaternion.Euler(eulerAngles.x * 90f, eulerAngles.y * 90f, eulerAngles.z * 90f);

        // After snapping, the extra rotation turns the object by rotation degrees about its own up
        // axis, rounded to whole components. The block's orientation index is then taken from this
        // final rotation.
        Vector3 up = gameObject.transform.up;
        up = new Vector3(Mathf.RoundToInt(up.x), Mathf.RoundToInt(up.y), Mathf.RoundToInt(up.z));
        gameObject.transform.RotateAround(gameObject.transform.position, up, (float)rotation);

        var graphNode = new GraphNode();
        var newBlock = new Block(gameObject.GetComponent<CubeInstance>(), graphNode, CubeTypes.TryGetCubeTypeData(toAdd).cubeData, toAddPos, CubeCellState.FindOrientationIndex(gameObject.transform.rotation));
        // The node and the block refer to each other, and the node starts unmarked.
        graphNode.SetNodeData(newBlock);
        graphNode.isMarked = false;
        Block cubeInstance = newBlock;
        // The current and original colour index both start from PositionInt3FromBOMIndex of the
        // type id, and mass starts from the catalogue default.
        int num = newBlock.colourIndex = CubeTypes.PositionInt3FromBOMIndex(toAdd.ID);
        cubeInstance.originalColorIndex = num;
        newBlock.mass = WeaponCatalog.GetDefaultMass();

        // The world records the block before the added event fires, so listeners can already find
        // it there; the statistics then consume one of the type.
        CubeWorld.AddCube(toAddPos, newBlock, gameObject);

        CubeStatistics.ConsumeOne(toAdd);

        onSimulationCubeAdded(newBlock);

        var cubePersistentCubeData = CubeTypes.TryGetCubeTypeData(toAdd);

        // Logs a telemetry pulse named by the type's localised name string.
        Telemetry.LogNamedPulse(StringTableBase<StringTable>.Instance.GetString(cubePersistentCubeData.nameStrKey));

        return gameObject;
    }

    public void RemoveInvalidCubes(MachineModel currentMachineModel)
    {
        // The count is read again on each pass, and i steps back after RemoveAt so the element
        // that moves into slot i is checked too.
        for (int i = 0; i < currentMachineModel.GetCurrentMachineData().GetCount(); i++)
        {
            CubeCellState instanceData = currentMachineModel.GetCurrentMachineData() [i];
            if (CubeTypes.ContainsCubeTypeId((CubeTypeID)instanceData.Sequence) == false)
            {
                currentMachineModel.GetCurrentMachineData().RemoveAt(i--);
            }
        }
    }

    #endregion
}
