/*
 * Serializes one int as a single byte and reads it back.
 */
using System;
using System.IO;

internal sealed class SmallIntPacket : SerializableBase
{
	public SmallIntPacket(int index)
	{
		this.SetData(index);
	}

	public SmallIntPacket(byte[] data) : base(data)
	{
	}

	public int GetValue()
	{
		return this._index;
	}

	private void SetData(int index)
	{
		this._index = index;
	}

	/// <summary>
	/// Convert.ToByte throws OverflowException outside 0..255, so only that range can be written.
	/// For example, 7 becomes the one-byte array {7}.
	/// </summary>
	public override byte[] Serialize()
	{
		byte[] result;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(Convert.ToByte(this.GetValue()));
				result = memoryStream.ToArray();
			}
		}
		return result;
	}

	/// <summary>
	/// Reads only the first byte. An empty array makes ReadByte throw EndOfStreamException.
	/// </summary>
	public override void Deserialize(byte[] data)
	{
		using (MemoryStream memoryStream = new MemoryStream(data))
		{
			using (BinaryReader binaryReader = new BinaryReader(memoryStream))
			{
				this.SetData(Convert.ToInt32(binaryReader.ReadByte()));
			}
		}
	}

	private int _index;
}
