/*
 * Wraps one boolean flag and converts it to and from a byte array using BinaryWriter and
 * BinaryReader.
 */
using System.IO;

internal sealed class BoolSerializable : SerializableBase
{
	public BoolSerializable(bool enabled)
	{
		this.Enabled = enabled;
	}

	public BoolSerializable(byte[] data) : base(data)
	{
	}

	public override byte[] Serialize()
	{
		byte[] result;
		using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream())
		{
			using (global::System.IO.BinaryWriter binaryWriter = new global::System.IO.BinaryWriter(memoryStream))
			{
				// BinaryWriter writes a bool as a single byte, so the serialized array is one byte
				// long.
				binaryWriter.Write(this.Enabled);
				result = memoryStream.ToArray();
			}
		}
		return result;
	}

	public override void Deserialize(byte[] data)
	{
		using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream(data))
		{
			using (global::System.IO.BinaryReader binaryReader = new global::System.IO.BinaryReader(memoryStream))
			{
				// Only the first byte is read, and any nonzero value becomes true. An empty array
				// makes ReadBoolean throw EndOfStreamException.
				this.Enabled = binaryReader.ReadBoolean();
			}
		}
	}

	public bool Enabled;
}
