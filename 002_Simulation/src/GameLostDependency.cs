using System.IO;

internal sealed class GameLostDependency : SerializableBase
{
	public int TeamId;

	public GameLostDependency()
	{
	}

	public GameLostDependency(int playerId)
	{
		TeamId = playerId;
	}

	public GameLostDependency(byte[] data) : base(data)
	{
	}

	public override byte[] Serialize()
	{
		using (var stream = new MemoryStream())
		{
			using (var writer = new BinaryWriter(stream))
			{
				writer.Write(TeamId);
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
				TeamId = reader.ReadInt32();
			}
		}
	}
}
