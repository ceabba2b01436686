using System.IO;

internal sealed class dtr : SerializableBase
{
	public int amfz;

	public dtr()
	{
	}

	public dtr(int playerId)
	{
		amfz = playerId;
	}

	public dtr(byte[] data) : base(data)
	{
	}

	public override byte[] Serialize()
	{
		using (var stream = new MemoryStream())
		{
			using (var writer = new BinaryWriter(stream))
			{
				writer.Write(amfz);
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
				amfz = reader.ReadInt32();
			}
		}
	}
}
