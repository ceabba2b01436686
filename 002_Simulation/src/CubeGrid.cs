/*
 * Keeps a sparse map from packed grid keys to cells for a machine built from blocks. Each block is
 * stored at its origin cell, plus one non-origin cell for each connection point it reaches. Adds
 * go through CreateCell and then StoreCell; AddCube raises CubeAddedHandler and AddCubeSilently
 * does not. Removals go through RemoveCell, which drops the block's occupied cells unless they are
 * locked. Lookups check bounds against the size chosen by SetGridActive before hashing. The class
 * also exports origin cells to a MachineModel, measures the occupied extent, builds world bounds
 * over several frames and computes a centring offset for a model.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using UnityEngine;

sealed class CubeGrid : CubeWorld {
    /// <summary>
    /// Keyed by Byte3.GridKey of a position. A key holds either a block's origin cell or a cell
    /// that block also occupies, so several keys can point at the same Block.
    /// </summary>
    Dictionary<uint, CubeCell> _cubeTree = new Dictionary<uint, CubeCell>();
    /// <summary>
    /// A HashSet, so a block written through several cells is counted once in GetActiveCount.
    /// RemoveCell takes the block out again.
    /// </summary>
    HashSet<Block> _hulls = new HashSet<Block>();

    /// <summary>
    /// Limits used by IsInBounds. They are 255 on each axis until SetGridActive(true) shrinks them
    /// to 49.
    /// </summary>
    byte _sizeX = 255, _sizeY = 255, _sizeZ = 255;

    /// <summary>
    /// Only changed through the pending add and remove methods below; no other method here reads
    /// it.
    /// </summary>
    HashSet<Block> _unselectedHullCollection = new HashSet<Block>();

    /// <summary>
    /// Both events start with empty delegates, so they can be invoked without a null check.
    /// </summary>
    public event Action<Byte3, CubeCell> CubeAddedHandler = delegate { };
    public event Action<Byte3, CubeCell> CubeRemovedHandler = delegate { };

    /// <summary>
    /// IsInBounds uses strict less-than, so valid coordinates are 0..48 on an active grid and
    /// 0..254 otherwise.
    /// </summary>
    void CubeWorld.SetGridActive(bool active) {
        if (active) {
            _sizeX = 49;
            _sizeY = 49;
            _sizeZ = 49;
        }
        else {
            _sizeX = 255;
            _sizeY = 255;
            _sizeZ = 255;
        }
    }

    public Byte3 GetGridSize() {
        return new Byte3(_sizeX, _sizeY, _sizeZ);
    }

    /// <summary>
    /// A null object turns the call into a removal. RemoveCubeAt reads the dictionary with the
    /// indexer, which throws KeyNotFoundException when nothing is stored at that position.
    /// </summary>
    public void AddCube(Byte3 position, Block block, GameObject cubeObject) {
        if (cubeObject == null)
            RemoveCubeAt(position);
        else {
            CubeCell cell = CreateCell(ref position, block, cubeObject);
            AddCube(position, cell);
        }
    }

    /// <summary>
    /// Connection points with an offset of almost zero (sqrMagnitude 0.1 or less) are skipped,
    /// because they would land on the origin itself. Each other offset is rotated by the block
    /// orientation and added to the origin. For example, offset (1,0,0) with no rotation at (5,5,5)
    /// occupies (6,5,5). These non-origin cells are stored before the caller stores the origin
    /// cell.
    /// </summary>
    CubeCell CreateCell(ref Byte3 position, Block block, GameObject cubeObject) {
        CubeCell cell = new CubeCell(cubeObject, block, position, true);
        List<ConnectionPoint> connectionPoints = block.GetPersistentCubeData().GetConnectionPoints();

        for (int i = 0; i < connectionPoints.Count; i++) {
            ConnectionPoint connectionPoint = connectionPoints[i];
            if (connectionPoint.offset.sqrMagnitude > 0.1f) {
                Byte3 occupied = position + new Byte3(CubeCellState.GetOrientation(block.Orientation) * connectionPoint.offset);
                // The non-origin cell keeps the origin position, so any occupied key leads back to
                // the block's origin. StoreCell also adds the block to _hulls here.
                StoreCell(occupied, new CubeCell(cubeObject, block, position, false));
                cell.GetBlock().OccupiedCells.Add(occupied);
            }
        }

        return cell;
    }

    /// <summary>
    /// Stores the cell first, so listeners of CubeAddedHandler can already find it through the
    /// lookup methods.
    /// </summary>
    void AddCube(Byte3 position, CubeCell cell) {
        position = StoreCell(position, cell);
        CubeAddedHandler(position, cell);
    }

    /// <summary>
    /// An existing entry is replaced only by an origin cell. A connection cell never overwrites an
    /// occupied key, but an origin always does. The block is added to _hulls even when the cell
    /// itself was not written.
    /// </summary>
    Byte3 StoreCell(Byte3 position, CubeCell cell) {
        uint cubeGridKey = Byte3.GridKey(position.x, position.y, position.z);
        bool exists = _cubeTree.ContainsKey(cubeGridKey);

        if (!exists || cell.IsOrigin())
            _cubeTree[cubeGridKey] = cell;

        _hulls.Add(cell.GetBlock());

        return position;
    }

    /// <summary>
    /// Stores cells exactly as AddCube does, but listeners are not notified.
    /// </summary>
    public void AddCubeSilently(Byte3 position, Block block, GameObject cubeObject) {
        CubeCell cell = CreateCell(ref position, block, cubeObject);
        StoreCell(position, cell);
    }

    /// <summary>
    /// The removal event fires only when the stored cell is an origin. In either case RemoveCell
    /// clears the whole block that the cell belongs to.
    /// </summary>
    void RemoveCubeAt(Byte3 position) {
        uint cubeGridKey = Byte3.GridKey(position.x, position.y, position.z);
        CubeCell cell = _cubeTree[cubeGridKey];

        if (cell.IsOrigin())
            CubeRemovedHandler(position, cell);

        RemoveCell(cell);
    }

    /// <summary>
    /// Unlike RemoveCubeAt, a missing key does nothing, and no CubeRemovedHandler is raised.
    /// </summary>
    public void RemoveCube(Byte3 cubeCoordinate) {
        uint cubeGridKey = cubeCoordinate.GridKey();

        if (_cubeTree.ContainsKey(cubeGridKey)) {
            CubeCell cell = _cubeTree[cubeGridKey];

            RemoveCell(cell);
        }
    }

    /// <summary>
    /// Works from the block, not the cell. It removes the block from _hulls, deletes each occupied
    /// key that is not locked, empties OccupiedCells, and finally removes the key at
    /// block.position.
    /// </summary>
    void RemoveCell(CubeCell cell) {
        _hulls.Remove(cell.GetBlock());

        for (int i = 0; i < cell.GetBlock().OccupiedCells.Count; i++) {
            CubeCell occupiedCell;
            uint cubeGridKey = cell.GetBlock().OccupiedCells[i].GridKey();

            // TryGetValue is used because an occupied key may already have been removed or never
            // written.
            if (_cubeTree.TryGetValue(cubeGridKey, out occupiedCell) && !occupiedCell.IsLocked())
                _cubeTree.Remove(cubeGridKey);
        }

        cell.GetBlock().OccupiedCells.Clear();
        _cubeTree.Remove(cell.GetBlock().position.GridKey());
    }

    public CubeCell GetCubeEntry(Byte3 position) {
        return GetCubeEntry((int)position.x, (int)position.y, (int)position.z);
    }

    public CubeCell GetCubeEntry(Int3 position) {
        return GetCubeEntry(position.x, position.y, position.z);
    }

    /// <summary>
    /// Out-of-range input returns null before the byte casts, so the casts only ever see values
    /// from 0 to 254.
    /// </summary>
    public CubeCell GetCubeEntry(int x, int y, int z) {
        if (!IsInBounds(x, y, z))
            return null;

        uint cubeGridKey = Byte3.GridKey((byte)x, (byte)y, (byte)z);

        if (_cubeTree.ContainsKey(cubeGridKey))
            return _cubeTree[cubeGridKey];

        return null;
    }

    /// <summary>
    /// Linear scan over every cell. Origin and occupied cells share one GameObject, so the first
    /// cell met in enumeration order is returned, and it may be a non-origin cell.
    /// </summary>
    public CubeCell FindEntryByObject(GameObject toFind) {
        foreach (CubeCell cubeReference in _cubeTree.Values) {
            if (cubeReference.GetGameObject() != null && cubeReference.GetGameObject() == toFind)
                return cubeReference;
        }

        return null;
    }

    public GameObject GetCubeObject(Byte3 position) {
        return GetCubeObject((int)position.x, (int)position.y, (int)position.z);
    }

    public GameObject GetCubeObject(Int3 position) {
        return GetCubeObject(position.x, position.y, position.z);
    }

    public GameObject GetCubeObject(int x, int y, int z) {
        CubeCell cubeReference = GetCubeEntry(x, y, z);

        if (cubeReference != null)
            return cubeReference.GetGameObject();

        return null;
    }

    public bool HasCube(Byte3 position) {
        return GetCubeEntry((int)position.x, (int)position.y, (int)position.z) != null;
    }

    public bool HasCube(Int3 position) {
        return GetCubeEntry(position.x, position.y, position.z) != null;
    }

    public bool IsInBounds(Int3 position) {
        return IsInBounds(position.x, position.y, position.z);
    }

    public bool IsInBounds(Byte3 position) {
        return IsInBounds((int)position.x, (int)position.y, (int)position.z);
    }

    /// <summary>
    /// The checks against zero matter for the Int3 and int overloads; Byte3 values are never
    /// negative.
    /// </summary>
    public bool IsInBounds(int x, int y, int z) {
        return x >= 0 && y >= 0 && z >= 0 && x < _sizeX && y < _sizeY && z < _sizeZ;
    }

    /// <summary>
    /// Moves the hit point along the surface normal by vectorFactor player cell sizes before
    /// converting it. Since the normal points away from the surface, a positive factor picks the
    /// cell outside the hit face and a negative factor the cell behind it.
    /// </summary>
    public Int3 GetCellFromHit(RaycastHit hit, int vectorFactor) {
        Int3 coordinates = GridConversion.ToCellIndex(hit.point + hit.normal * (vectorFactor * TargetScaleTable.TargetScales[TargetType.Player].cellSize), TargetType.Player);

        return coordinates;
    }

    /// <summary>
    /// Unlike AddCube, this stores a single non-origin cell and ignores connection points.
    /// StoreCell will not overwrite an existing key with that cell, yet CubeAddedHandler fires
    /// anyway.
    /// </summary>
    public void SetCube(Byte3 position, Block block, GameObject cubeObject) {
        if (cubeObject == null)
            RemoveCubeAt(position);
        else
            AddCube(position, new CubeCell(cubeObject, block, position, false));
    }

    /// <summary>
    /// Returns the live set, so callers see later changes and can change it themselves.
    /// </summary>
    public HashSet<Block> GetPendingCubes() {
        return _unselectedHullCollection;
    }

    public void AddPendingCube(Block hull) {
        _unselectedHullCollection.Add(hull);
    }

    public void RemovePendingCube(Block hull) {
        _unselectedHullCollection.Remove(hull);
    }

    public int GetActiveCount() {
        return _hulls.Count;
    }

    /// <summary>
    /// Live set. Changes made by callers affect GetActiveCount.
    /// </summary>
    public HashSet<Block> GetActiveBlocks() {
        return _hulls;
    }

    /// <summary>
    /// Returns an empty list when the coordinate has no object. Otherwise the list starts with that
    /// object, followed by everything reachable through filled face-adjacent cells when propagation
    /// is on.
    /// </summary>
    public List<GameObject> GetConnectedObjects(Byte3 cubeCoordinate, bool adjacentsPropagation, bool excludeAdjacentHulls) {
        List<GameObject> algebraicNeighbours = new List<GameObject>();
        var firstCube = GetCubeObject(cubeCoordinate);

        if (firstCube != null) {
            algebraicNeighbours.Add(firstCube);
            if (adjacentsPropagation)
                GetAdjacentsRecurr(cubeCoordinate, ref algebraicNeighbours, excludeAdjacentHulls);
        }

        return algebraicNeighbours;
    }

    /// <summary>
    /// Depth-first flood fill over the cube faces. The Contains check stops an object from being
    /// visited twice, including an object that spans several cells. Recursion depth grows with the
    /// size of the connected region.
    /// </summary>
    void GetAdjacentsRecurr(Byte3 cubeCoordinate, ref List<GameObject> alreadyFoundNeighbours, bool excludeAdjacentHulls) {
        for (int i = 0; i < AtlasConstants.GetFaceCount(); i++) {
            Byte3 tentativeCoordinate = cubeCoordinate + CubeFaceHelper.GetFaceDirection((CubeFace)i);
            var newCube = GetCubeObject(tentativeCoordinate);
            if (newCube != null && !alreadyFoundNeighbours.Contains(newCube)) {
                alreadyFoundNeighbours.Add(newCube);

                GetAdjacentsRecurr(tentativeCoordinate, ref alreadyFoundNeighbours, excludeAdjacentHulls);
            }
        }
    }

    /// <summary>
    /// Only origin cells are exported, so there is one entry per block. Colour indices are appended
    /// in the same loop, which keeps them aligned with the cube entries.
    /// </summary>
    public MachineModel ExportModel() {
        MachineModel machineModel = new MachineModel();
        List<byte> colorData = new List<byte>();

        foreach (CubeCell value in _cubeTree.Values) {
            if (value.IsOrigin()) {
                Block block = value.GetBlock();
                GameObject cubeObject = value.GetGameObject();
                CubeCellState cubeData = new CubeCellState();

                cubeData.Sequence = (uint)block.GetPersistentCubeData().cubeType;
                cubeData.Offset = value.GetPosition();
                // The face comes from the GameObject's current world rotation, not from
                // block.Orientation.
                cubeData.Face = (byte)CubeCellState.FindOrientationIndex(cubeObject.transform.rotation);
                cubeData.RotationIndex = block.RotationIndex;
                machineModel.GetCurrentMachineData().TryAdd(cubeData);
                colorData.Add((byte)block.colourIndex);
            }
        }

        machineModel.LoadRobotColorData(colorData.ToArray());
        return machineModel;
    }

    /// <summary>
    /// Gives max minus min on each axis over every stored cell, occupied cells included. For
    /// example, x values from 3 to 7 give 4, and a single cell gives (0,0,0). An empty grid returns
    /// a default Byte3.
    /// </summary>
    public Byte3 GetMachineSize() {
        Byte3 maxByte3 = new Byte3();

        using (Dictionary<uint, CubeCell>.Enumerator enumerator = _cubeTree.GetEnumerator()) {
            if (enumerator.MoveNext()) {
                Byte3 cubeCoordinate = enumerator.Current.Value.GetPosition();

                byte minX = cubeCoordinate.x;
                byte minY = cubeCoordinate.y;
                byte minZ = cubeCoordinate.z;

                byte maxX = minX;
                byte maxY = minY;
                byte maxZ = minZ;

                while (enumerator.MoveNext()) {
                    cubeCoordinate = enumerator.Current.Value.GetPosition();

                    minX = Math.Min(minX, cubeCoordinate.x);
                    minY = Math.Min(minY, cubeCoordinate.y);
                    minZ = Math.Min(minZ, cubeCoordinate.z);

                    maxX = Math.Max(maxX, cubeCoordinate.x);
                    maxY = Math.Max(maxY, cubeCoordinate.y);
                    maxZ = Math.Max(maxZ, cubeCoordinate.z);
                }

                maxByte3.x = (byte)(maxX - minX);
                maxByte3.y = (byte)(maxY - minY);
                maxByte3.z = (byte)(maxZ - minZ);
            }
        }

        return maxByte3;
    }

    /// <summary>
    /// Coroutine. It walks a snapshot copy of the map, so the grid can change between yields, and
    /// pauses after every 30 cells. The first collider found sets the bounds and every later one is
    /// merged in with Encapsulate. Visiting one block through several cells only merges the same
    /// colliders again.
    /// </summary>
    public IEnumerator ComputeBoundsAsync(Action<Bounds> onWorldCalculated) {
        bool ItsNotFirstBoundChost = false;
        Bounds chost = new Bounds();
        int count = 0;

        Dictionary<uint, CubeCell> copyCubeTreeGhost = new Dictionary<uint, CubeCell>(_cubeTree);
        using (Dictionary<uint, CubeCell>.Enumerator enumerator = copyCubeTreeGhost.GetEnumerator()) {
            while (enumerator.MoveNext()) {
                GameObject cubeObject = enumerator.Current.Value.GetGameObject();
                var colliders = cubeObject.GetComponentsInChildren<Collider>();
                for (int i = 0; i < colliders.Length; i++) {
                    var col = colliders[i];
                    if (ItsNotFirstBoundChost) {
                        chost.Encapsulate(col.bounds);
                    }
                    else {
                        chost.center = col.bounds.center;
                        chost.extents = col.bounds.extents;
                        chost.max = col.bounds.max;
                        chost.min = col.bounds.min;
                        chost.size = col.bounds.size;
                        ItsNotFirstBoundChost = true;
                    }
                }

                count++;

                if (count >= 30)
                {
                    count = 0;
                    yield return null;
                }
            }
        }

        // With no colliders at all, the bounds stay size zero, centred at the far x and z edges
        // and the middle height.
        if (!ItsNotFirstBoundChost) {
            Byte3 cubeCoordinate = new Byte3(_sizeX, (byte)(_sizeY / 2), _sizeZ);

            chost.center = GridConversion.ByteToWorldPosition(cubeCoordinate, TargetType.Player);
        }

        // Each axis smaller than 1 is grown by the world position of a one-cell step along that
        // axis, so the result is never flat.
        if (chost.size.x < 1)
            chost.Expand(GridConversion.ByteToWorldPosition(new Byte3(1, 0, 0), TargetType.Player));

        if (chost.size.y < 1)
            chost.Expand(GridConversion.ByteToWorldPosition(new Byte3(0, 1, 0), TargetType.Player));

        if (chost.size.z < 1)
            chost.Expand(GridConversion.ByteToWorldPosition(new Byte3(0, 0, 1), TargetType.Player));

        onWorldCalculated(chost);
    }

    /// <summary>
    /// Finds the x and z range of the model's offsets, adds 0.5 to reach the middle of the cells,
    /// and returns the whole-number shift that moves this middle to the grid centre. Example: with
    /// _sizeX 49 the centre is 24.5. Offsets from 10 to 14 give 10 + 2 + 0.5 = 12.5, so usedX =
    /// (int)12.0 = 12. The cast truncates toward zero, and y is always 0.
    /// </summary>
    public Vector3 ComputeModelOffset(MachineModel model) {
        var lowestKey = new Byte3(255, 255, 255);
        var highestKey = new Byte3(0, 0, 0);

        foreach (CubeCellState cubeData in model.GetCurrentMachineData().AsReadOnly()) {
            if (cubeData.Offset.x < lowestKey.x)
                lowestKey.x = cubeData.Offset.x;

            if (cubeData.Offset.y < lowestKey.y)
                lowestKey.y = cubeData.Offset.y;

            if (cubeData.Offset.z < lowestKey.z)
                lowestKey.z = cubeData.Offset.z;

            if (cubeData.Offset.x > highestKey.x)
                highestKey.x = cubeData.Offset.x;

            if (cubeData.Offset.y > highestKey.y)
                highestKey.y = cubeData.Offset.y;

            if (cubeData.Offset.z > highestKey.z)
                highestKey.z = cubeData.Offset.z;
        }

        Byte3 diference = highestKey - lowestKey;
        var mediumPointX = diference.x * 0.5f;
        var mediumPointZ = diference.z * 0.5f;

        var halfX = _sizeX * 0.5f;
        var halfZ = _sizeZ * 0.5f;

        var realX = lowestKey.x + mediumPointX + 0.5f;
        var realZ = lowestKey.z + mediumPointZ + 0.5f;

        var usedX = 0;
        var usedZ = 0;
        if (realX != halfX || realZ != halfZ) {
            usedZ = (int)(halfZ - realZ);
            usedX = (int)(halfX - realX);
        }

        return new Vector3(usedX, 0, usedZ);
    }
}
