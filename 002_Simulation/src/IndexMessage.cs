/*
 * Serializable message that carries one index, encoded as a single byte.
 */
using System;
using ExitGames.Client.Photon;
using Photon;
using Svelto.Context;

internal sealed class IndexMessage : SerializableBase
{
	/// <summary>
	/// Stays -1 until set by the int constructor or by Deserialize.
	/// </summary>
	public int Index = -1;
	public IndexMessage(int a)
	{
		this.Index = a;
	}
	public IndexMessage(byte[] a) : base(a)
	{
	}
	public override byte[] Serialize()
	{
		byte[] result;
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			using (System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(memoryStream))
			{
				// The cast keeps only the low eight bits, so an index round-trips unchanged only
				// within 0 to 255. For example, -1 is written as 255 and reads back as 255.
				binaryWriter.Write((byte)this.Index);
				result = memoryStream.ToArray();
			}
		}
		return result;
	}
	public override void Deserialize(byte[] a)
	{
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(a))
		{
			using (System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(memoryStream))
			{
				this.Index = (int)binaryReader.ReadByte();
			}
		}
	}
}
