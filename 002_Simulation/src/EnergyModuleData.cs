internal sealed class EnergyModuleData : SerializableBase
{
	public int Amount;

	public EnergyModuleData(int amount)
	{
		this.Amount = amount;
	}

	public EnergyModuleData(byte[] data) : base(data)
	{
	}

	public override byte[] Serialize()
	{
		byte[] result;
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			using (System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(memoryStream))
			{
				binaryWriter.Write(this.Amount);
				result = memoryStream.ToArray();
			}
		}
		return result;
	}

	public override void Deserialize(byte[] data)
	{
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(data))
		{
			using (System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(memoryStream))
			{
				this.Amount = binaryReader.ReadInt32();
			}
		}
	}
}
