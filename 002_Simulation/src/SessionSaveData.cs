using System.IO;

internal sealed class SessionSaveData : SerializableBase
{
	public float payload;

	public SessionSaveData(float gameTime)
	{
		payload = gameTime;
	}

	public SessionSaveData(byte[] data) : base(data)
	{
	}

	public override byte[] Serialize()
	{
		using (MemoryStream stream = new MemoryStream())
		{
			using (BinaryWriter writer = new BinaryWriter(stream))
			{
				writer.Write(payload);
				return stream.ToArray();
			}
		}
	}

	public override void Deserialize(byte[] data)
	{
		using (MemoryStream stream = new MemoryStream(data))
		{
			using (BinaryReader reader = new BinaryReader(stream))
			{
				payload = reader.ReadSingle();
			}
		}
	}
}
