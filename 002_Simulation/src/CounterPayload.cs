/*
 * Packs a count and an index into eight bytes and reads them back in the same order.
 */
using System.IO;

internal sealed class CounterPayload : SerializableBase
{
	public uint Count;
	public int Index;

	public CounterPayload(uint count, int index)
	{
		Count = count;
		Index = index;
	}

	public CounterPayload(byte[] data) : base(data)
	{ }

	public override byte[] Serialize()
	{
		using (var ms = new MemoryStream())
		using (var writer = new BinaryWriter(ms))
		{
			// Count fills bytes 0 to 3 and Index bytes 4 to 7, each in the machine byte order that
			// BitConverter uses.
			writer.Write(System.BitConverter.GetBytes(Count));
			writer.Write(System.BitConverter.GetBytes(Index));
			return ms.ToArray();
		}
	}

	public override void Deserialize(byte[] data)
	{
		using (var ms = new MemoryStream(data))
		using (var reader = new BinaryReader(ms))
		{
			// Fewer than eight input bytes make these BitConverter calls throw.
			Count = System.BitConverter.ToUInt32(reader.ReadBytes(4), 0);
			Index = System.BitConverter.ToInt32(reader.ReadBytes(4), 0);
		}
	}
}
