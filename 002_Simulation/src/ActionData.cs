using System.IO;
using Simulation;
using UnityEngine;

internal sealed class ActionData : SerializableBase
{
	public ActionData(byte[] data) : base(data)
	{
	}

	public ActionData(int senderId, int teamId, PingType pingType, Vector3 position)
	{
		this.wqv = senderId;
		this.wqw = teamId;
		this.wqx = pingType;
		this.wqy = position;
	}

	public override byte[] Serialize()
	{
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(this.wqv);
				binaryWriter.Write(this.wqw);
				binaryWriter.Write((int)this.wqx);
				binaryWriter.Write(this.wqy.x);
				binaryWriter.Write(this.wqy.y);
				binaryWriter.Write(this.wqy.z);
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
				this.wqv = binaryReader.ReadInt32();
				this.wqw = binaryReader.ReadInt32();
				this.wqx = (PingType)binaryReader.ReadInt32();
				this.wqy = new Vector3(binaryReader.ReadSingle(), binaryReader.ReadSingle(), binaryReader.ReadSingle());
			}
		}
	}

	public int wqv;

	public int wqw;

	public PingType wqx;

	public Vector3 wqy;
}
