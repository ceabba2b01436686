using System.IO;

internal sealed class ClientUnregisteredData : SerializableBase
{
	public int playerId;

	public ClientUnregisteredData(int playerId)
	{
		this.playerId = playerId;
	}

	public ClientUnregisteredData(byte[] data) : base(data)
	{
	}

	public override byte[] Serialize()
	{
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(this.playerId);
				return memoryStream.ToArray();
			}
		}
	}

	public override void Deserialize(byte[] data)
	{
		using (MemoryStream memoryStream = new MemoryStream(data))
		{
			using (BinaryReader binaryReader = new BinaryReader(memoryStream))
			{
				this.playerId = binaryReader.ReadInt32();
			}
		}
	}
}
