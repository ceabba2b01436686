/*
 * Holds a chunk's bounds, world position, visibility and dirty flags, LOD distance and two tile
 * lists, and writes or reads a tile list in a grouped binary layout. WriteTiles groups consecutive
 * tiles that share a material. It writes a ushort group count, then for each group a material
 * byte, a ushort tile count and each tile's three position coordinates plus a 16-bit rotation
 * word. ReadTiles reads that layout back, taking each coordinate as one byte.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

internal class VoxelChunkData
{
    public int Layer;
    public int Index;
    public Byte3 BlockMin;
    public Vector3 WorldPosition;
    public Byte3 BlockMax;
    public List<HitTarget> SolidTiles;
    public List<HitTarget> TransparentTiles;
    public bool IsVisible;
    public bool IsDirty;
    public float LodDistance;

    /// <summary>
    /// Scratch lists shared by every instance and every call; WriteTiles clears them before use.
    /// </summary>
    private static List<byte> s_groupTypes = new List<byte>();
    private static List<int> s_groupOffsets = new List<int>();

    public void Initialize(Byte3 blockMax, int index, bool isVisible, bool isDirty, Vector3 worldPosition, int layer, Byte3 blockMin, List<HitTarget> solidTiles, List<HitTarget> transparentTiles, float lodDistance)
    {
        WorldPosition = worldPosition;
        Layer = layer;
        Index = index;
        BlockMin = blockMin;
        BlockMax = blockMax;
        SolidTiles = solidTiles;
        TransparentTiles = transparentTiles;
        LodDistance = lodDistance;
        IsVisible = isVisible;
        IsDirty = isDirty;
    }

    public void WriteTiles(BinaryWriter writer, List<HitTarget> tiles)
    {
        if (tiles == null)
        {
            // A null list is written as zero groups, which ReadTiles reads back as no tiles.
            writer.Write((ushort)0);
            return;
        }

        int currentType = 0;
        s_groupTypes.Clear();
        s_groupOffsets.Clear();
        for (int i = 0; i < tiles.Count; i++)
        {
            // The Count check makes the first tile always open a group, even when its material
            // equals the initial currentType of 0. Example: materials 2, 2, 5 give types [2, 5]
            // and offsets [0, 2, 3].
            if (s_groupTypes.Count != 0 && currentType == tiles[i].materialId)
            {
                continue;
            }
            currentType = (byte)tiles[i].materialId;
            s_groupTypes.Add((byte)currentType);
            s_groupOffsets.Add(i);
        }
        // This closing offset lets each group's size be the difference of neighbouring offsets: 2
        // - 0 = 2 and 3 - 2 = 1 in the example above.
        s_groupOffsets.Add(tiles.Count);

        int tileIndex = 0;
        writer.Write((ushort)s_groupTypes.Count);
        for (int group = 0; group < s_groupTypes.Count; group++)
        {
            writer.Write(s_groupTypes[group]);
            ushort count = (ushort)(s_groupOffsets[group + 1] - s_groupOffsets[group]);
            writer.Write(count);
            for (int i = 0; i < count; i++)
            {
                HitTarget tile = tiles[tileIndex++];
                writer.Write(tile.position.x);
                writer.Write(tile.position.y);
                writer.Write(tile.position.z);
                ushort packed = (ushort)tile.rotation;
                if (tile.isFlipped)
                {
                    // Rotation occupies the low 15 bits and bit 15 (32768) carries the flip flag;
                    // ReadTiles splits them with & 32767 and >> 15.
                    packed |= 32768;
                }
                writer.Write(packed);
            }
        }
    }

    public void ReadTiles(BinaryReader reader, List<HitTarget> tiles)
    {
        int groupCount = reader.ReadUInt16();
        for (int group = 0; group < groupCount; group++)
        {
            int type = reader.ReadByte();
            int count = reader.ReadUInt16();
            for (int i = 0; i < count; i++)
            {
                HitTarget tile = new HitTarget();
                tile.materialId = type;
                tile.position.x = reader.ReadByte();
                tile.position.y = reader.ReadByte();
                tile.position.z = reader.ReadByte();
                ushort packed = reader.ReadUInt16();
                tile.rotation = packed & 32767;
                tile.isFlipped = ((packed >> 15) & 1) != 0;
                // Tiles are appended to whatever the list already holds.
                tiles.Add(tile);
            }
        }
    }
}
