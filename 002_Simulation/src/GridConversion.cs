/*
 * Converts between a target's cell grid and world space. Every conversion reads the per-TargetType
 * cell size, its inverse or halfDetectionSize from TargetScaleTable. Byte3 coordinates hold block
 * positions inside a body, while Int3 indices come from flooring and can be negative.
 * Body-relative results are turned into world space by rotating with the body and adding its
 * position.
 */
using Simulation.Hardware.Weapons;
using UnityEngine;

static class GridConversion
{
    /// <summary>
    /// Pulls min up and max down by 0.9 × halfDetectionSize on each axis before flooring, so a
    /// bound lying on a cell edge tends not to count the neighbouring cell.
    /// </summary>
    public static void GetBoundsCellRange(Bounds bounds, TargetType targetType, out Int3 min, out Int3 max)
    {
        float offset = TargetScaleTable.TargetScales[targetType].halfDetectionSize * 0.9f;
        min = ToCellIndex(bounds.min + (Vector3.one * offset), targetType);
        max = ToCellIndex(bounds.max - (Vector3.one * offset), targetType);
    }

    /// <summary>
    /// Multiplies by the inverse cell size and floors; with a cell size of 0.5, x = 1.3 becomes 2.6
    /// and then 2, and x = -0.2 becomes -0.4 and then -1.
    /// </summary>
    public static Int3 ToCellIndex(Vector3 world, TargetType targetType)
    {
        world *= TargetScaleTable.TargetScales[targetType].ChunkSizeInverted;
        int x, y, z;

        x = Mathf.FloorToInt(world.x);
        y = Mathf.FloorToInt(world.y);
        z = Mathf.FloorToInt(world.z);

        return new Int3(x, y, z);
    }

    /// <summary>
    /// Scales by the cell size and adds halfDetectionSize on each axis; with size 0.5 and offset
    /// 0.25, x = 3 maps to 1.75.
    /// </summary>
    public static Vector3 ByteToWorldPosition(Byte3 coords, TargetType targetType)
    {
        float factor = TargetScaleTable.TargetScales[targetType].ChunkSize;
        float detection = TargetScaleTable.TargetScales[targetType].halfDetectionSize;

        return new Vector3(coords.x * factor + detection,
            coords.y * factor + detection,
            coords.z * factor + detection);
    }

    public static Vector3 IndexToWorldPosition(Int3 coords, TargetType targetType)
    {
        float factor = TargetScaleTable.TargetScales[targetType].ChunkSize;
        float detection = TargetScaleTable.TargetScales[targetType].halfDetectionSize;

        return new Vector3(coords.x * factor + detection,
            coords.y * factor + detection,
            coords.z * factor + detection);
    }

    /// <summary>
    /// Expects coords[0] as the minimum cell and coords[1] as the maximum; one is added to the
    /// maximum so that its far side is used.
    /// </summary>
    public static Vector3 GetMidpoint(Byte3[] coords, TargetType targetType)
    {
        Vector3 min = ByteToWorldPosition(coords[0], targetType);
        Vector3 max = ByteToWorldPosition(coords[1] + new Byte3(1, 1, 1), targetType);

        Vector3 middle = (max + min) * 0.5f;

        return middle;
    }

    public static float ScaleByCellSize(float size, TargetType targetType)
    {
        return size * TargetScaleTable.TargetScales[targetType].ChunkSize;
    }

    /// <summary>
    /// Multiplying by the inverted size divides by the cell size.
    /// </summary>
    public static Vector3 ScaleVectorByCellDensity(Vector3 vector, TargetType targetType)
    {
        return vector * TargetScaleTable.TargetScales[targetType].ChunkSizeInverted;
    }

    public static float ScaleByCellDensity(float value, TargetType targetType)
    {
        return value * TargetScaleTable.TargetScales[targetType].ChunkSizeInverted;
    }

    public static Vector3 ScaleIndexByCellSize(Int3 coords, TargetType targetType)
    {
        float factor = TargetScaleTable.TargetScales[targetType].ChunkSize;
        return new Vector3(coords.x * factor, coords.y * factor, coords.z * factor);
    }
    
    public static Vector3 ScaleByteByCellSize(Byte3 coords, TargetType targetType)
    {
        float factor = TargetScaleTable.TargetScales[targetType].ChunkSize;
        return new Vector3(coords.x * factor, coords.y * factor, coords.z * factor);
    }

    public static Vector3 ScaleVectorByCellSize(Vector3 coords, TargetType targetType)
    {
        return coords * TargetScaleTable.TargetScales[targetType].ChunkSize;
    }

    public static Vector3 GetWorldPositionFromBody(Byte3 coords, Rigidbody rigidbody, TargetType targetType)
    {
        Transform t = rigidbody.transform;

        return GetWorldPosition(t, coords, targetType);
    }

    /// <summary>
    /// Cell corner plus half a cell, rotated by the body and moved to its position, which puts the
    /// result at the cell's centre.
    /// </summary>
    public static Vector3 GetWorldPosition(Transform t, Byte3 coords, TargetType targetType)
    {
        return t.rotation * (ScaleByteByCellSize(coords, targetType) +
            ScaleVectorByCellSize(Vector3.one * 0.5f, targetType)) +
            t.position;
    }

    /// <summary>
    /// Returns the world positions of the minimum cell and of one past the maximum. On empty input,
    /// min keeps its 255 start and max its zero start.
    /// </summary>
    public static Vector3[] urj(System.Collections.Generic.IEnumerable<CubeCellState> cells, TargetType targetType)
    {
        Byte3 min = new Byte3(byte.MaxValue, byte.MaxValue, byte.MaxValue);
        Byte3 max = Byte3.zero;
        foreach (CubeCellState cell in cells)
        {
            min = new Byte3((byte)Mathf.Min(min.x, cell.Offset.x), (byte)Mathf.Min(min.y, cell.Offset.y), (byte)Mathf.Min(min.z, cell.Offset.z));
            max = new Byte3((byte)Mathf.Max(max.x, cell.Offset.x), (byte)Mathf.Max(max.y, cell.Offset.y), (byte)Mathf.Max(max.z, cell.Offset.z));
        }
        return new Vector3[] { ByteToWorldPosition(min, targetType), ByteToWorldPosition(max + new Byte3(1, 1, 1), targetType) };
    }

    /// <summary>
    /// Same bounds as above, taken from block positions.
    /// </summary>
    public static Vector3[] urj(System.Collections.Generic.IEnumerable<Block> blocks, TargetType targetType)
    {
        Byte3 min = new Byte3(byte.MaxValue, byte.MaxValue, byte.MaxValue);
        Byte3 max = Byte3.zero;
        foreach (Block block in blocks)
        {
            Byte3 position = block.position;
            min = new Byte3((byte)Mathf.Min(min.x, position.x), (byte)Mathf.Min(min.y, position.y), (byte)Mathf.Min(min.z, position.z));
            max = new Byte3((byte)Mathf.Max(max.x, position.x), (byte)Mathf.Max(max.y, position.y), (byte)Mathf.Max(max.z, position.z));
        }
        return new Vector3[] { ByteToWorldPosition(min, targetType), ByteToWorldPosition(max + new Byte3(1, 1, 1), targetType) };
    }
}
