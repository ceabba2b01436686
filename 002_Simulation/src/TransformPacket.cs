/*
 * Packs a transform into bytes: position and rotation as six fixed-point values, followed by
 * frame, flags and three tint bytes. Deserialize reads each value back as Int16 or byte in the
 * same order, so both methods must change together.
 */
using System.IO;
using UnityEngine;

internal sealed class TransformPacket : SerializableBase
{
	public Vector3 Position;
	public Vector3 Rotation;
	public int Frame;
	public int Flags;
	public Byte3 Tint;

	public TransformPacket()
	{
	}

	public TransformPacket(byte[] data) : base(data)
	{
	}

	public void Set(Vector3 position, Vector3 rotation, int frame, int flags, Byte3 tint)
	{
		Position = position;
		Rotation = rotation;
		Frame = frame;
		Flags = flags;
		Tint = tint;
	}

	public override byte[] Serialize()
	{
		using (var stream = new MemoryStream())
		{
			using (var writer = new BinaryWriter(stream))
			{
				// Each component is compressed at Standard precision and read back with ReadInt16,
				// so precision is lost on the round trip.
				writer.Write(FixedPointCodec.Compress(Position.x, CompressionPrecision.Standard));
				writer.Write(FixedPointCodec.Compress(Position.y, CompressionPrecision.Standard));
				writer.Write(FixedPointCodec.Compress(Position.z, CompressionPrecision.Standard));
				writer.Write(FixedPointCodec.Compress(Rotation.x, CompressionPrecision.Standard));
				writer.Write(FixedPointCodec.Compress(Rotation.y, CompressionPrecision.Standard));
				writer.Write(FixedPointCodec.Compress(Rotation.z, CompressionPrecision.Standard));
				// Frame and Flags are cut to their low byte: a frame of 300 arrives as 44.
				writer.Write((byte)Frame);
				writer.Write((byte)Flags);
				writer.Write(Tint.x);
				writer.Write(Tint.y);
				writer.Write(Tint.z);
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
				// Assigning Position.x works because Position is a field, not a property that
				// would return a copy of the struct.
				Position.x = FixedPointCodec.Decompress(reader.ReadInt16(), CompressionPrecision.Standard);
				Position.y = FixedPointCodec.Decompress(reader.ReadInt16(), CompressionPrecision.Standard);
				Position.z = FixedPointCodec.Decompress(reader.ReadInt16(), CompressionPrecision.Standard);
				Rotation.x = FixedPointCodec.Decompress(reader.ReadInt16(), CompressionPrecision.Standard);
				Rotation.y = FixedPointCodec.Decompress(reader.ReadInt16(), CompressionPrecision.Standard);
				Rotation.z = FixedPointCodec.Decompress(reader.ReadInt16(), CompressionPrecision.Standard);
				Frame = reader.ReadByte();
				Flags = reader.ReadByte();
				Tint.x = reader.ReadByte();
				Tint.y = reader.ReadByte();
				Tint.z = reader.ReadByte();
			}
		}
	}
}
