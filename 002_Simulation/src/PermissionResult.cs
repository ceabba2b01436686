using System.IO;

internal sealed class PermissionResult : SerializableBase
{
	private int _permission;

	public PermissionResult(int permission)
	{
		_permission = permission;
	}

	public PermissionResult(byte[] data) : base(data)
	{
	}

	public int Permission()
	{
		return _permission;
	}

	public override byte[] Serialize()
	{
		using (MemoryStream stream = new MemoryStream())
		{
			using (BinaryWriter writer = new BinaryWriter(stream))
			{
				writer.Write((byte)_permission);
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
				_permission = reader.ReadByte();
			}
		}
	}
}
