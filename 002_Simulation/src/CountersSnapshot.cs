/*
 * Holds an owner id, a level and an unsigned timestamp, and converts them to and from a fixed
 * binary layout: a 4-byte int, one byte for the level, then a 4-byte unsigned int, nine bytes in
 * all. The public setters go through the private Store methods, which are also what Deserialize
 * uses to fill the fields.
 */
using System;
using System.IO;

internal sealed class CountersSnapshot : SerializableBase
{
	private int ownerId;
	private int level;
	private uint timestamp;

	public CountersSnapshot(int ownerId)
	{
		StoreOwnerId(ownerId);
	}

	public CountersSnapshot(byte[] bytes)
		: base(bytes)
	{
	}

	public int GetOwnerId()
	{
		return ownerId;
	}

	private void StoreOwnerId(int ownerId)
	{
		this.ownerId = ownerId;
	}

	public int GetLevel()
	{
		return level;
	}

	private void StoreLevel(int level)
	{
		this.level = level;
	}

	public uint GetTimestamp()
	{
		return timestamp;
	}

	private void StoreTimestamp(uint timestamp)
	{
		this.timestamp = timestamp;
	}

	public void SetTimestamp(uint timestamp)
	{
		StoreTimestamp(timestamp);
	}

	public void SetOwnerId(int ownerId)
	{
		StoreOwnerId(ownerId);
	}

	public void SetLevel(int level)
	{
		StoreLevel(level);
	}

	public override byte[] Serialize()
	{
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter wr = new BinaryWriter(memoryStream))
			{
				wr.Write(GetOwnerId());
				// The level is narrowed to one byte, so Convert.ToByte throws OverflowException
				// for any level outside 0 to 255, for example 300 or -1.
				wr.Write(Convert.ToByte(GetLevel()));
				wr.Write(GetTimestamp());
				return memoryStream.ToArray();
			}
		}
	}

	public override void Deserialize(byte[] bytes)
	{
		using (MemoryStream input = new MemoryStream(bytes))
		{
			using (BinaryReader binaryReader = new BinaryReader(input))
			{
				// Fields are read back in the same order Serialize wrote them; an array shorter
				// than nine bytes makes the reader throw EndOfStreamException.
				StoreOwnerId(binaryReader.ReadInt32());
				StoreLevel(Convert.ToInt32(binaryReader.ReadByte()));
				StoreTimestamp(binaryReader.ReadUInt32());
			}
		}
	}
}
