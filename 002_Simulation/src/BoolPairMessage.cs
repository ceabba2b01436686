/*
 * Packs two booleans into a two-byte message and reads them back, one byte per flag in index
 * order, using BinaryWriter and BinaryReader.
 */
using System;

internal sealed class BoolPairMessage : SerializableBase
{
	public override byte[] Serialize()
	{
		byte[] result;
		using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream())
		{
			using (global::System.IO.BinaryWriter writer = new global::System.IO.BinaryWriter(memoryStream))
			{
				// Writes exactly two entries, so values must keep length two, and the output is
				// always two bytes.
				for (int i = 0; i < 2; i++)
				{
					writer.Write(this.values[i]);
				}
				result = memoryStream.ToArray();
			}
		}
		return result;
	}

	public override void Deserialize(byte[] __binaryData)
	{
		using (global::System.IO.MemoryStream input = new global::System.IO.MemoryStream(__binaryData))
		{
			using (global::System.IO.BinaryReader reader = new global::System.IO.BinaryReader(input))
			{
				for (int i = 0; i < 2; i++)
				{
					this.values[i] = reader.ReadBoolean();
				}
			}
		}
	}

	public BoolPairMessage(byte[] data) : base(data)
	{
	}

	public BoolPairMessage(bool[] isSubscribed)
	{
		// Copies only the first two flags; Array.Copy throws if the source holds fewer than two.
		Array.Copy(isSubscribed, 0, this.values, 0, 2);
	}

	public BoolPairMessage(bool isSubscribed)
	{
		for (int i = 0; i < 2; i++)
		{
			this.values[i] = isSubscribed;
		}
	}

	public bool[] values = new bool[2];
}
