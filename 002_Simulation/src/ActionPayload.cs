using System.IO;

internal sealed class ActionPayload : SerializableBase
{
	public ActionPayload(byte[] data) : base(data)
	{
	}

	public ActionPayload(int target, int action)
	{
		this._target = target;
		this._action = action;
	}

	public int GetTarget()
	{
		return this._target;
	}

	public int GetAction()
	{
		return this._action;
	}

	public override byte[] Serialize()
	{
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(this._target);
				binaryWriter.Write(this._action);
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
				this._target = binaryReader.ReadInt32();
				this._action = binaryReader.ReadInt32();
			}
		}
	}

	private int _target;

	private int _action;
}
