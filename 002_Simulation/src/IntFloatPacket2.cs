/*
 * Converts an int and a float to bytes and back: Serialize writes Quantity as one byte and then
 * Weight as a 4-byte float, and Deserialize reads them in the same order.
 */
using System.IO;

internal sealed class IntFloatPacket2 : SerializableBase
{
	public int Quantity;
	public float Weight;

	public IntFloatPacket2(int id, float amount)
	{
		Quantity = id;
		Weight = amount;
	}

	public IntFloatPacket2(byte[] data)
		: base(data)
	{
	}

	public override byte[] Serialize()
	{
		using (var memoryStream = new MemoryStream())
		{
			using (var binaryWriter = new BinaryWriter(memoryStream))
			{
				// Only the low 8 bits survive, so a Quantity of 300 comes back as 44.
				binaryWriter.Write((byte)Quantity);
				binaryWriter.Write(Weight);
				return memoryStream.ToArray();
			}
		}
	}

	public override void Deserialize(byte[] data)
	{
		using (var memoryStream = new MemoryStream(data))
		{
			using (var binaryReader = new BinaryReader(memoryStream))
			{
				Quantity = (int)binaryReader.ReadByte();
				Weight = binaryReader.ReadSingle();
			}
		}
	}
}
