using System.IO;

internal sealed class cxm : SerializableBase
{
	public float agea;

	public cxm(float remainingTime)
	{
		this.agea = remainingTime;
	}

	public cxm(byte[] data) : base(data)
	{
	}

	public override byte[] Serialize()
	{
		byte[] result;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(this.agea);
				result = memoryStream.ToArray();
			}
		}
		return result;
	}

	public override void Deserialize(byte[] data)
	{
		using (MemoryStream memoryStream = new MemoryStream(data))
		{
			using (BinaryReader binaryReader = new BinaryReader(memoryStream))
			{
				this.agea = binaryReader.ReadSingle();
			}
		}
	}
}
