/*
 * Serializes one position as three fixed-point compressed axes written in x, y, z order. It
 * restores the position by reading the same three values and decompressing them with the same
 * Position precision.
 */
using System.IO;
using UnityEngine;

internal sealed class PositionMessage : SerializableBase
{
    public Vector3 position;

    public PositionMessage(Vector3 position)
    {
        this.position = position;
    }

    public PositionMessage (byte[] data) : base(data) {}
    
    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        {
		    using (BinaryWriter writer = new BinaryWriter(stream))
            {
                // Deserialize reads each axis back as a 16-bit integer, so this layout only
                // round-trips while the compressed axes are written as 16-bit values.
                var axes = FixedPointCodec.Compress(position, FixedPointCodec.CompressionPrecision.Position);
                writer.Write(axes.x);
                writer.Write(axes.y);
                writer.Write(axes.z);
                return stream.ToArray();
            }
        }
    }

    public override void Deserialize (byte[] data)
    {
        using (MemoryStream stream = new MemoryStream(data))
        {
            using (BinaryReader reader = new BinaryReader(stream))
            {
                var vector = new FixedPointCodec.CompressedVector3();
                vector.x = reader.ReadInt16();
                vector.y = reader.ReadInt16();
                vector.z = reader.ReadInt16();
                position = FixedPointCodec.Decompress(vector, FixedPointCodec.CompressionPrecision.Position);
            }
        }
    }
}
