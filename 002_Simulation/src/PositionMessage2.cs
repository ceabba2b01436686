using System.IO;
using UnityEngine;

internal sealed class PositionMessage2 : SerializableBase
{
	public Vector3 Position;

	public PositionMessage2(Vector3 position)
	{
		Position = position;
	}

	public PositionMessage2(byte[] data) : base(data)
	{
	}

	public override byte[] Serialize()
	{
		using (var stream = new MemoryStream())
		{
			using (var writer = new BinaryWriter(stream))
			{
				writer.Write(Position.x);
				writer.Write(Position.y);
				writer.Write(Position.z);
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
				Position = new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
			}
		}
	}
}
