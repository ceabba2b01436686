/*
 * Message carrying a sequence number and a Byte3 position, written and read in the order sequence
 * number, x, y, z.
 */
using System.IO;

internal sealed class WeaponFireMessage : SerializableBase
{
	public int sequenceNumber;
	public Byte3 position;
	public WeaponFireMessage(byte[] data) : base(data)
	{
	}
	public WeaponFireMessage()
	{
	}
	public void SetPayload(int sequenceNumberSent, Byte3 byteProviderAnswer)
	{
		sequenceNumber = sequenceNumberSent;
		position = byteProviderAnswer;
	}
	public override byte[] Serialize()
	{
		byte[] buffer;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter writer = new BinaryWriter(memoryStream))
			{
				// Only the low byte of sequenceNumber is written, so values 0 to 255 round-trip;
				// for example, 300 reads back as 44.
				writer.Write((byte)sequenceNumber);
				writer.Write(position.x);
				writer.Write(position.y);
				writer.Write(position.z);
				buffer = memoryStream.ToArray();
			}
		}
		return buffer;
	}
	/// <summary>
	/// Reads the fields in the same order Serialize wrote them, taking one byte for each.
	/// </summary>
	public override void Deserialize(byte[] data)
	{
		using (MemoryStream memoryStream = new MemoryStream(data))
		{
			using (BinaryReader reader = new BinaryReader(memoryStream))
			{
				sequenceNumber = reader.ReadByte();
				position.x = reader.ReadByte();
				position.y = reader.ReadByte();
				position.z = reader.ReadByte();
			}
		}
	}
}
