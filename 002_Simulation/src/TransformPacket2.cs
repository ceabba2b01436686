/*
 * Network packet carrying a tower kind with a position and a rotation, each compressed by
 * FixedPointCodec into three 16-bit integers. Serialize writes the six shorts and then the kind as
 * one byte, 13 bytes in all. Deserialize reads them in the same order and expands them back, so a
 * round trip keeps only the precision that the codec's Position and Rotation settings allow.
 */
using System.IO;
using UnityEngine;

internal sealed class TransformPacket2 : SerializableBase
{
    public TransformPacket2(byte[] data) : base(data)
    {
    }

    public TransformPacket2(TowerKind aCommand, Vector3 position, Quaternion rotation)
    {
        this.position = position;
        this.Rotation = rotation;
        this.kind = aCommand;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                FixedPointCodec.CompressedVector3 compressedPosition = FixedPointCodec.Compress(this.position, FixedPointCodec.CompressionPrecision.Position);
                FixedPointCodec.CompressedQuaternion compressedRotation = FixedPointCodec.CompressQuaternion(this.Rotation, FixedPointCodec.CompressionPrecision.Rotation);
                binaryWriter.Write(compressedPosition.x);
                binaryWriter.Write(compressedPosition.y);
                binaryWriter.Write(compressedPosition.z);
                // Only x, y and z of the compressed rotation are written; rebuilding the full
                // quaternion is left to DecompressQuaternion.
                binaryWriter.Write(compressedRotation.x);
                binaryWriter.Write(compressedRotation.y);
                binaryWriter.Write(compressedRotation.z);
                // The kind is cast to a byte, so kind values above 255 lose their high bits.
                binaryWriter.Write((byte)this.kind);
                return memoryStream.ToArray();
            }
        }
    }

    public override void Deserialize(byte[] data)
    {
        using (MemoryStream memoryStream = new MemoryStream(data))
        {
            using (BinaryReader binaryReader = new BinaryReader(memoryStream))
            {
                FixedPointCodec.CompressedVector3 snappedPosition;
                snappedPosition = default(FixedPointCodec.CompressedVector3);
                FixedPointCodec.CompressedQuaternion rotation = default(FixedPointCodec.CompressedQuaternion);
                snappedPosition.x = binaryReader.ReadInt16();
                snappedPosition.y = binaryReader.ReadInt16();
                snappedPosition.z = binaryReader.ReadInt16();
                rotation.x = binaryReader.ReadInt16();
                rotation.y = binaryReader.ReadInt16();
                rotation.z = binaryReader.ReadInt16();
                this.position = FixedPointCodec.Decompress(snappedPosition, FixedPointCodec.CompressionPrecision.Position);
                this.Rotation = FixedPointCodec.DecompressQuaternion(rotation, FixedPointCodec.CompressionPrecision.Rotation);
                // The kind is read last, matching its place after the twelve bytes of position and
                // rotation.
                this.kind = (TowerKind)binaryReader.ReadByte();
            }
        }
    }

    public TowerKind kind;

    public Vector3 position;

    public Quaternion Rotation;
}
