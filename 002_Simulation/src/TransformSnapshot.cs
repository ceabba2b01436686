/*
 * A snapshot of a transform: position, rotation, an int slot, and linear and angular velocity.
 * Only position, rotation and slot are serialized. Each passes through FixedPointCodec as three
 * compressed components, and the slot goes as one byte. Velocities never enter the byte form, so
 * they cannot cross a serialize and deserialize round trip.
 */
using System.IO;

internal sealed class TransformSnapshot : SerializableBase
{
	public TransformSnapshot(byte[] data) : base(data)
	{
	}

	/// <summary>
	/// Velocities start at zero for callers that only know the pose.
	/// </summary>
	public TransformSnapshot(global::UnityEngine.Vector3 position, global::UnityEngine.Quaternion rotation, int slot)
	{
		this.Position = position;
		this.Rotation = rotation;
		this.Slot = slot;
		this.Velocity = global::UnityEngine.Vector3.zero;
		this.AngularVelocity = global::UnityEngine.Vector3.zero;
	}

	public TransformSnapshot(global::UnityEngine.Vector3 position, global::UnityEngine.Quaternion rotation, int slot, global::UnityEngine.Vector3 velocity, global::UnityEngine.Vector3 angularVelocity)
	{
		this.Position = position;
		this.Rotation = rotation;
		this.Slot = slot;
		this.Velocity = velocity;
		this.AngularVelocity = angularVelocity;
	}

	public override byte[] Serialize()
	{
		byte[] array;
		using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream())
		{
			using (global::System.IO.BinaryWriter binaryWriter = new global::System.IO.BinaryWriter(memoryStream))
			{
				// Position and rotation each use their own precision setting. The same settings
				// must be passed to the matching Decompress calls.
				global::FixedPointCodec.CompressedVector3 compressedPosition = global::FixedPointCodec.Compress(this.Position, global::FixedPointCodec.CompressionPrecision.Position);
				global::FixedPointCodec.CompressedQuaternion compressedRotation = global::FixedPointCodec.CompressQuaternion(this.Rotation, global::FixedPointCodec.CompressionPrecision.Rotation);
				// Write order must match Deserialize: position x, y, z, then rotation x, y, z,
				// then slot. Deserialize reads each component as an Int16.
				binaryWriter.Write(compressedPosition.x);
				binaryWriter.Write(compressedPosition.y);
				binaryWriter.Write(compressedPosition.z);
				// Only the x, y and z of the compressed rotation are written. DecompressQuaternion
				// rebuilds the rotation from those three alone.
				binaryWriter.Write(compressedRotation.x);
				binaryWriter.Write(compressedRotation.y);
				binaryWriter.Write(compressedRotation.z);
				// The slot is narrowed to one byte, so only 0 to 255 survive. In the default
				// unchecked context, a slot of 300 comes back as 44.
				binaryWriter.Write((byte)this.Slot);
				array = memoryStream.ToArray();
			}
		}
		return array;
	}

	public override void Deserialize(byte[] data)
	{
		using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream(data))
		{
			using (global::System.IO.BinaryReader binaryReader = new global::System.IO.BinaryReader(memoryStream))
			{
				global::FixedPointCodec.CompressedVector3 compressedPosition = new global::FixedPointCodec.CompressedVector3();
				global::FixedPointCodec.CompressedQuaternion compressedRotation = new global::FixedPointCodec.CompressedQuaternion();
				compressedPosition.x = binaryReader.ReadInt16();
				compressedPosition.y = binaryReader.ReadInt16();
				compressedPosition.z = binaryReader.ReadInt16();
				compressedRotation.x = binaryReader.ReadInt16();
				compressedRotation.y = binaryReader.ReadInt16();
				compressedRotation.z = binaryReader.ReadInt16();
				this.Position = global::FixedPointCodec.Decompress(compressedPosition, global::FixedPointCodec.CompressionPrecision.Position);
				this.Rotation = global::FixedPointCodec.DecompressQuaternion(compressedRotation, global::FixedPointCodec.CompressionPrecision.Rotation);
				// Deserialize never assigns Velocity or AngularVelocity.
				this.Slot = binaryReader.ReadByte();
			}
		}
	}

	public global::UnityEngine.Vector3 Position;

	public global::UnityEngine.Quaternion Rotation;

	public int Slot;

	public global::UnityEngine.Vector3 Velocity;

	public global::UnityEngine.Vector3 AngularVelocity;
}
