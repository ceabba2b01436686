/*
 * Holds per-voxel data for one shape (position, normal, solid and emissive flags, target type)
 * plus a voxel count, section count, scale and item descriptor, and converts it to and from a
 * compact byte layout. Initialize replaces every field at once. Serialize writes voxels from the
 * last index down, and Deserialize reads them back in that same reversed order, storing each at
 * its original index. The layout is a two-byte header, 14 bytes per voxel as the reader expects,
 * then a four-byte scale and two 16-bit descriptor values.
 */
using System.IO;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using UnityEngine;

internal sealed class ShipBlueprint : SerializableBase
{
    /// <summary>
    /// Must stay within 0–255 and must not exceed the length of any per-voxel list, since Serialize
    /// writes it as a single byte and indexes every list with it.
    /// </summary>
    public int VoxelCount;

    public int SectionCount;

    public FasterList<UnityEngine.Vector3> Positions = new FasterList<UnityEngine.Vector3>();

    public FasterList<UnityEngine.Vector3> Normals = new FasterList<UnityEngine.Vector3>();

    public FasterList<bool> IsSolid = new FasterList<bool>();

    public FasterList<bool> IsEmissive = new FasterList<bool>();

    public FasterList<TargetType> TargetTypes = new FasterList<TargetType>();

    /// <summary>
    /// Deserialize writes category and size into this existing object instead of replacing it, so a
    /// descriptor passed to Initialize is changed in place.
    /// </summary>
    public ItemDescriptor Descriptor = new GenericItemDescriptor(ItemCategory.NotAWeapon, ItemSize.NotAWeapon);

    public float Scale;

    public ShipBlueprint()
    {
    }

    public ShipBlueprint(byte[] data) : base(data)
    {
    }

    /// <summary>
    /// Stores the given list and descriptor objects themselves, not copies, so later changes by the
    /// caller show here.
    /// </summary>
    public void Initialize(int a, int b, ItemDescriptor c, FasterList<UnityEngine.Vector3> d, FasterList<UnityEngine.Vector3> e, FasterList<bool> f, FasterList<bool> g, float h, FasterList<TargetType> i)
    {
        this.VoxelCount = a;
        this.SectionCount = b;
        this.Positions = d;
        this.Normals = e;
        this.IsSolid = f;
        this.IsEmissive = g;
        this.TargetTypes = i;
        this.Descriptor = c;
        this.Scale = h;
    }

    public override byte[] Serialize()
    {
        byte[] result;
        using (MemoryStream memoryStream = new MemoryStream())
        using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
        {
            // Casting to byte keeps only the low 8 bits, so for example a count of 300 would be
            // written as 44.
            binaryWriter.Write((byte)this.VoxelCount);
            binaryWriter.Write((byte)this.SectionCount);
            // Voxels go out from the highest index to index 0; Deserialize counts down the same
            // way, so the order is restored.
            for (int i = this.VoxelCount - 1; i >= 0; i--)
            {
                // Positions and normals use different precision settings, and the reader takes
                // each compressed component as a 16-bit value.
                binaryWriter.Write(FixedPointCodec.Compress(this.Positions[i].x, (FixedPointCodec.CompressionPrecision)32768));
                binaryWriter.Write(FixedPointCodec.Compress(this.Positions[i].y, (FixedPointCodec.CompressionPrecision)32768));
                binaryWriter.Write(FixedPointCodec.Compress(this.Positions[i].z, (FixedPointCodec.CompressionPrecision)32768));
                binaryWriter.Write(FixedPointCodec.Compress(this.Normals[i].x, (FixedPointCodec.CompressionPrecision)255));
                binaryWriter.Write(FixedPointCodec.Compress(this.Normals[i].y, (FixedPointCodec.CompressionPrecision)255));
                binaryWriter.Write(FixedPointCodec.Compress(this.Normals[i].z, (FixedPointCodec.CompressionPrecision)255));
                // Bit 0 is emissive and bit 1 is solid: a voxel that is both gives 3, solid only
                // gives 2, emissive only gives 1.
                byte flags = 0;
                flags |= (byte)(this.IsEmissive[i] ? 1 : 0);
                flags |= (byte)((this.IsSolid[i] ? 1 : 0) << 1);
                memoryStream.WriteByte(flags);
                binaryWriter.Write((byte)this.TargetTypes[i]);
            }
            // The trailer follows the last voxel: a four-byte float scale, then category and size
            // as 16-bit values.
            binaryWriter.Write(this.Scale);
            binaryWriter.Write((short)this.Descriptor.itemCategory);
            binaryWriter.Write((short)this.Descriptor.itemSize);
            result = memoryStream.ToArray();
        }
        return result;
    }

    /// <summary>
    /// Adds to the current lists instead of clearing them, so they must be empty beforehand to hold
    /// only this data.
    /// </summary>
    public override void Deserialize(byte[] data)
    {
        using (MemoryStream memoryStream = new MemoryStream(data))
        using (BinaryReader binaryReader = new BinaryReader(memoryStream))
        {
            this.VoxelCount = (int)binaryReader.ReadByte();
            this.SectionCount = (int)binaryReader.ReadByte();
            // Temporary arrays let the reversed read place each voxel at its own index before the
            // lists are filled in forward order.
            UnityEngine.Vector3[] positions = new UnityEngine.Vector3[this.VoxelCount];
            UnityEngine.Vector3[] normals = new UnityEngine.Vector3[this.VoxelCount];
            bool[] emissives = new bool[this.VoxelCount];
            bool[] solids = new bool[this.VoxelCount];
            TargetType[] targetTypes = new TargetType[this.VoxelCount];
            for (int i = this.VoxelCount - 1; i >= 0; i--)
            {
                UnityEngine.Vector3 position = UnityEngine.Vector3.zero;
                UnityEngine.Vector3 normal = UnityEngine.Vector3.zero;
                position.x = FixedPointCodec.Decompress(binaryReader.ReadInt16(), (FixedPointCodec.CompressionPrecision)32768);
                position.y = FixedPointCodec.Decompress(binaryReader.ReadInt16(), (FixedPointCodec.CompressionPrecision)32768);
                position.z = FixedPointCodec.Decompress(binaryReader.ReadInt16(), (FixedPointCodec.CompressionPrecision)32768);
                normal.x = FixedPointCodec.Decompress(binaryReader.ReadInt16(), (FixedPointCodec.CompressionPrecision)255);
                normal.y = FixedPointCodec.Decompress(binaryReader.ReadInt16(), (FixedPointCodec.CompressionPrecision)255);
                normal.z = FixedPointCodec.Decompress(binaryReader.ReadInt16(), (FixedPointCodec.CompressionPrecision)255);
                byte flags = binaryReader.ReadByte();
                bool isEmissive = (flags & 1) != 0;
                // Only bits 0 and 1 are read; any other bits in the flags byte are ignored.
                bool isSolid = ((int)flags >> 1 & 1) != 0;
                TargetType targetType = (TargetType)((int)binaryReader.ReadByte());
                positions[i] = position;
                normals[i] = normal;
                emissives[i] = isEmissive;
                solids[i] = isSolid;
                targetTypes[i] = targetType;
            }
            for (int j = 0; j < this.VoxelCount; j++)
            {
                this.Positions.Add(positions[j]);
                this.Normals.Add(normals[j]);
                this.IsEmissive.Add(emissives[j]);
                this.IsSolid.Add(solids[j]);
                this.TargetTypes.Add(targetTypes[j]);
            }
            // The trailer is read only after all voxels, matching the order Serialize wrote it in.
            this.Scale = binaryReader.ReadSingle();
            this.Descriptor.itemCategory = (ItemCategory)binaryReader.ReadInt16();
            this.Descriptor.itemSize = (ItemSize)binaryReader.ReadInt16();
        }
    }
}
