using System.IO;

internal sealed class GameModeSettingsData : SerializableBase
{
	public float pli;
	public float plj;

	public GameModeSettingsData(float first, float second)
	{
		pli = first;
		plj = second;
	}

	public GameModeSettingsData(byte[] data) : base(data)
	{
	}

	public override byte[] Serialize()
	{
		using (MemoryStream stream = new MemoryStream())
		{
			using (BinaryWriter writer = new BinaryWriter(stream))
			{
				writer.Write(pli);
				writer.Write(plj);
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
				pli = reader.ReadSingle();
				plj = reader.ReadSingle();
			}
		}
	}
}
