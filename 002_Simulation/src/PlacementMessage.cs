/*
 * Network message carrying a grid placement made of a row, a column and a rotation. Serialize
 * writes row and column as one byte each, then the three 16-bit components of the rotation
 * compressed by FixedPointCodec at High precision. Deserialize reads the same eight bytes in the
 * same order and rebuilds the quaternion.
 */
using System.IO;
using UnityEngine;

internal sealed class PlacementMessage : SerializableBase {
    public int Row;
    public int Column;
    public Quaternion Rotation;

    // Initializes a new instance of the PlacementMessage class.
    public PlacementMessage(int row, int column, Quaternion rotation) {
        Row = row;
        Column = column;
        Rotation = rotation;
    }

    public PlacementMessage(byte[] data) : base(data) {
    }

    public override byte[] Serialize() {
        using (MemoryStream stream = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(stream)) {
                // The byte cast keeps only the low 8 bits, so values outside 0 to 255 wrap; for
                // example, a row of 257 is read back as 1.
                writer.Write((byte)Row);
                writer.Write((byte)Column);
                FixedPointCodec.CompressedQuaternion compressed = FixedPointCodec.CompressQuaternion(Rotation, FixedPointCodec.CompressionPrecision.High);
                writer.Write(compressed.x);
                writer.Write(compressed.y);
                writer.Write(compressed.z);
                return stream.ToArray();
            }
        }
    }

    public override void Deserialize(byte[] data) {
        using (MemoryStream stream = new MemoryStream(data)) {
            using (BinaryReader reader = new BinaryReader(stream)) {
                Row = reader.ReadByte();
                Column = reader.ReadByte();
                // Only x, y and z travel on the wire. The precision passed to DecompressQuaternion
                // must match the one used in Serialize.
                FixedPointCodec.CompressedQuaternion compressed = new FixedPointCodec.CompressedQuaternion();
                compressed.x = reader.ReadInt16();
                compressed.y = reader.ReadInt16();
                compressed.z = reader.ReadInt16();
                Rotation = FixedPointCodec.DecompressQuaternion(compressed, FixedPointCodec.CompressionPrecision.High);
            }
        }
    }
}
