using System.IO;

internal sealed class AlignmentEffectData : SerializableBase
{
	public int effectIndex;

	public AlignmentEffectData(int effectIndex)
	{
		this.effectIndex = effectIndex;
	}

	public AlignmentEffectData(byte[] data) : base(data)
	{
	}

	public override byte[] Serialize()
	{
		using (MemoryStream stream = new MemoryStream())
		{
			using (BinaryWriter writer = new BinaryWriter(stream))
			{
				writer.Write((byte)effectIndex);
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
				effectIndex = reader.ReadByte();
			}
		}
	}
}
