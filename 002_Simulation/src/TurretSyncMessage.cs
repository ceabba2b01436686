using System.IO;
using UnityEngine;

internal sealed class TurretSyncMessage : SerializableBase
{
    public Quaternion[] Rotations = new Quaternion[2];

    public Vector3[] Positions = new Vector3[2];

    public int Sequence;

    public float Pitch;

    public float Yaw;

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

                writer.Write(position.X);

                writer.Write(position.Y);

                writer.Write(position.Z);

                var rotation = FixedPointCodec.CompressQuaternion(Rotations[0], FixedPointCodec.CompressionPrecision.Rotation);

                writer.Write(rotation.X);

                writer.Write(rotation.Y);

                writer.Write(rotation.Z);

                position = FixedPointCodec.Compress(Positions[1], FixedPointCodec.CompressionPrecision.Position);

                writer.Write(position.X);

                writer.Write(position.Y);

                writer.Write(position.Z);

                rotation = FixedPointCodec.CompressQuaternion(Rotations[1], FixedPointCodec.CompressionPrecision.Rotation);

                writer.Write(rotation.X);

                writer.Write(rotation.Y);

                writer.Write(rotation.Z);

                writer.Write(this.Sequence);

                writer.Write(this.Pitch);

                writer.Write(this.Yaw);

                writer.Write((byte)(Intensity * 255));

                return stream.ToArray();
            }
        }
    }

    public override void Deserialize(byte[] data)
    {
        using (var stream = new MemoryStream(data))
        {
            using (var reader = new BinaryReader(stream))
            {
                var position = new FixedPointCodec.CompressedVector3();

                position.X = reader.ReadInt16();

                position.Y = reader.ReadInt16();

                position.Z = reader.ReadInt16();

                Positions[0] = FixedPointCodec.Decompress(position, FixedPointCodec.CompressionPrecision.Position);

                var rotation = new FixedPointCodec.CompressedQuaternion();

                rotation.X = reader.ReadInt16();

                rotation.Y = reader.ReadInt16();

                rotation.Z = reader.ReadInt16();

                Rotations[0] = FixedPointCodec.DecompressQuaternion(rotation, FixedPointCodec.CompressionPrecision.Rotation);

                position = new FixedPointCodec.CompressedVector3();

                position.X = reader.ReadInt16();

                position.Y = reader.ReadInt16();

                position.Z = reader.ReadInt16();

                Positions[1] = FixedPointCodec.Decompress(position, FixedPointCodec.CompressionPrecision.Position);

                rotation = new FixedPointCodec.CompressedQuaternion();

                rotation.X = reader.ReadInt16();

                rotation.Y = reader.ReadInt16();

                rotation.Z = reader.ReadInt16();

                Rotations[1] = FixedPointCodec.DecompressQuaternion(rotation, FixedPointCodec.CompressionPrecision.Rotation);

                this.Sequence = reader.ReadInt32();

                this.Pitch = reader.ReadSingle();

                this.Yaw = reader.ReadSingle();

                Intensity = reader.ReadByte() / 255f;
            }
        }
    }
}
