/*
 * Serializes a ship state into a fixed binary layout and reads it back. Both methods walk three
 * entries in the same order, each a compressed position, three compressed rotation components and
 * a flag, followed by frame index, speed and heading. The reader therefore expects 3 × (six Int16
 * values plus one sbyte) plus an Int32 and two Singles, 51 bytes; shorter data makes BinaryReader
 * throw.
 */
using System.IO;
using UnityEngine;

internal sealed class ShipStateSnapshot : SerializableBase
{
    public int frameIndex;
    public float speed;
    public float heading;
    /// <summary>
    /// Field initializers run before the base constructor, so these three-slot arrays exist for any
    /// Deserialize call made during construction.
    /// </summary>
    public Vector3[] positions = new Vector3[3];
    public Quaternion[] rotations = new Quaternion[3];
    public int[] flags = new int[3];

    public ShipStateSnapshot(byte[] data) : base(data)
    {
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            for (int i = 0; i < 3; i++)
            {
                FixedPointCodec.CompressedVector3 position =
                    FixedPointCodec.Compress(positions[i], FixedPointCodec.CompressionPrecision.Position);
                writer.Write(position.x);
                writer.Write(position.y);
                writer.Write(position.z);

                FixedPointCodec.CompressedQuaternion rotation =
                    FixedPointCodec.CompressQuaternion(rotations[i], FixedPointCodec.CompressionPrecision.Rotation);
                writer.Write(rotation.x);
                writer.Write(rotation.y);
                writer.Write(rotation.z);

                // The cast keeps only the low 8 bits, so a flag of 200 reads back as -56.
                writer.Write((sbyte)flags[i]);
            }

            writer.Write(frameIndex);
            writer.Write(speed);
            writer.Write(heading);

            return stream.ToArray();
        }
    }

    public override void Deserialize(byte[] data)
    {
        using (MemoryStream stream = new MemoryStream(data))
        using (BinaryReader reader = new BinaryReader(stream))
        {
            // The read order must match Serialize exactly; each field is read from the offset left
            // by the previous one.
            for (int i = 0; i < 3; i++)
            {
                FixedPointCodec.CompressedVector3 position = new FixedPointCodec.CompressedVector3();
                position.x = reader.ReadInt16();
                position.y = reader.ReadInt16();
                position.z = reader.ReadInt16();
                positions[i] = FixedPointCodec.Decompress(position, FixedPointCodec.CompressionPrecision.Position);

                FixedPointCodec.CompressedQuaternion rotation = new FixedPointCodec.CompressedQuaternion();
                rotation.x = reader.ReadInt16();
                rotation.y = reader.ReadInt16();
                rotation.z = reader.ReadInt16();
                rotations[i] = FixedPointCodec.DecompressQuaternion(rotation, FixedPointCodec.CompressionPrecision.Rotation);

                flags[i] = reader.ReadSByte();
            }

            frameIndex = reader.ReadInt32();
            speed = reader.ReadSingle();
            heading = reader.ReadSingle();
        }
    }
}
