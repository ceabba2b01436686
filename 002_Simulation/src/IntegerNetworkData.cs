/*
 * Wraps one int for network transfer, sent as a single byte.
 */
using System;
using System.IO;

internal sealed class IntegerNetworkData : SerializableBase
{
	public IntegerNetworkData(int carID)
	{
		this.SetValue(carID);
	}
	
	public IntegerNetworkData(byte[] data) : base(data) { }
	
	public override byte[] Serialize()
	{
		byte[] result;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				// Only the low 8 bits are written, so 300 becomes 44 and -1 becomes 255. Only
				// values from 0 to 255 round-trip unchanged.
				binaryWriter.Write((byte)this.GetValue());
				result = memoryStream.ToArray();
			}
		}
		return result;
	}
	
	public override void Deserialize(byte[] bytesToDeserialize)
	{
		using (MemoryStream memoryStream = new MemoryStream(bytesToDeserialize))
		{
			using (BinaryReader binaryReader = new BinaryReader(memoryStream))
			{
				// Reads the first byte back as 0 to 255 and ignores any extra bytes. An empty
				// array makes ReadByte throw.
				this.SetValue(Convert.ToInt32(binaryReader.ReadByte()));
			}
		}
	}
	
	public int GetValue()
	{
		return this.value;
	}
	
	public void SetValue(int value)
	{
		this.value = value;
	}

	private int value;
}
