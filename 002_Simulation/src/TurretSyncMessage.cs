/*
 * Network message with two compressed position and rotation pairs, a sequence number, pitch, yaw
 * and an intensity byte. Serialize and Deserialize must use the same order: position 0, rotation
 * 0, position 1, rotation 1, each as three 16-bit components as Deserialize reads them. Then come
 * Sequence as Int32, Pitch and Yaw as floats, and Intensity as one byte, for 37 bytes in all.
 */
using System.IO;
using UnityEngine;

internal sealed class TurretSyncMessage : SerializableBase
{
    /// <summary>
    /// Exactly two slots; only indices 0 and 1 are written and read.
    /// </summary>
    public Quaternion[] Rotations = new Quaternion[2];

    public Vector3[] Positions = new Vector3[2];

    public int Sequence;

    public float Pitch;

    public float Yaw;

    /// <summary>
    /// Expected in the range 0..1. It is sent as a single byte, so precision is 1/255.
    /// </summary>
    public float Intensity;

    public TurretSyncMessage(byte[] data) : base(data)
    {
    }

    public override byte[] Serialize()
    {
        using (var stream = new MemoryStream())
        {
            using (var writer = new BinaryWriter(stream))
            {
                var position = FixedPointCodec.Compress(Positions[0], FixedPointCodec.CompressionPrecision.Position);

                writer.Write(position.x);

                writer.Write(position.y);

                writer.Write(position.z);

                // Only x, y and z of the compressed rotation are written, and Deserialize rebuilds
                // the rotation from those three.
                var rotation = FixedPointCodec.CompressQuaternion(Rotations[0], FixedPointCodec.CompressionPrecision.Rotation);

                writer.Write(rotation.x);

                writer.Write(rotation.y);

                writer.Write(rotation.z);

                position = FixedPointCodec.Compress(Positions[1], FixedPointCodec.CompressionPrecision.Position);

                writer.Write(position.x);

                writer.Write(position.y);

                writer.Write(position.z);

                rotation = FixedPointCodec.CompressQuaternion(Rotations[1], FixedPointCodec.CompressionPrecision.Rotation);

                writer.Write(rotation.x);

                writer.Write(rotation.y);

                writer.Write(rotation.z);

                writer.Write(this.Sequence);

                writer.Write(this.Pitch);

                writer.Write(this.Yaw);

                // Truncating cast: 1.0 becomes 255, and 0.5 becomes 127, which reads back as about
                // 0.498.
                writer.Write((byte)(Intensity * 255));

                return stream.ToArray();
            }
        }
    }

    public override void Deserialize(byte[] data)
    {
        // Reads fields in exactly the order Serialize writes them. A shorter buffer makes
        // BinaryReader throw EndOfStreamException.
        using (var stream = new MemoryStream(data))
        {
            using (var reader = new BinaryReader(stream))
            {
                var position = new FixedPointCodec.CompressedVector3();

                position.x = reader.ReadInt16();

                position.y = reader.ReadInt16();

                position.z = reader.ReadInt16();

                Positions[0] = FixedPointCodec.Decompress(position, FixedPointCodec.CompressionPrecision.Position);

                var rotation = new FixedPointCodec.CompressedQuaternion();

                rotation.x = reader.ReadInt16();

                rotation.y = reader.ReadInt16();

                rotation.z = reader.ReadInt16();

                Rotations[0] = FixedPointCodec.DecompressQuaternion(rotation, FixedPointCodec.CompressionPrecision.Rotation);

                position = new FixedPointCodec.CompressedVector3();

                position.x = reader.ReadInt16();

                position.y = reader.ReadInt16();

                position.z = reader.ReadInt16();

                Positions[1] = FixedPointCodec.Decompress(position, FixedPointCodec.CompressionPrecision.Position);

                rotation = new FixedPointCodec.CompressedQuaternion();

                rotation.x = reader.ReadInt16();

                rotation.y = reader.ReadInt16();

                rotation.z = reader.ReadInt16();

                Rotations[1] = FixedPointCodec.DecompressQuaternion(rotation, FixedPointCodec.CompressionPrecision.Rotation);

                // Sequence, Pitch and Yaw travel uncompressed.
                this.Sequence = reader.ReadInt32();

                this.Pitch = reader.ReadSingle();

                this.Yaw = reader.ReadSingle();

                Intensity = reader.ReadByte() / 255f;
            }
        }
    }
}
