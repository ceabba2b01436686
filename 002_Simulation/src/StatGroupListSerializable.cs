/*
 * Holds a list of LootBatch groups and converts it to and from bytes. The layout is a group count
 * byte, then for each group a level byte and an entry count byte. Each entry follows as a stat id
 * byte and a value, which Deserialize reads as a 4-byte uint. For example, one group with two
 * entries takes 1 + 1 + 1 + 2 × 5 = 13 bytes.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class StatGroupListSerializable : SerializableBase
{
	public StatGroupListSerializable(List<LootBatch> statGroups)
	{
		this.SetStatGroups(statGroups);
	}

	public StatGroupListSerializable(byte[] data) : base(data)
	{
	}

	public List<LootBatch> GetStatGroups()
	{
		return this.statGroups;
	}

	private void SetStatGroups(List<LootBatch> groups)
	{
		this.statGroups = groups;
	}

	public override byte[] Serialize()
	{
		byte[] result;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				// Convert.ToByte throws OverflowException above 255. So the group count, each
				// level, each entry count and each stat id must each fit in 0 to 255.
				binaryWriter.Write(global::System.Convert.ToByte(this.GetStatGroups().Count));
				for (int i = 0; i < this.GetStatGroups().Count; i++)
				{
					LootBatch group = this.GetStatGroups()[i];
					binaryWriter.Write(global::System.Convert.ToByte(group.GetLevel()));
					binaryWriter.Write(global::System.Convert.ToByte(group.GetEntries().Count));
					for (int j = 0; j < group.GetEntries().Count; j++)
					{
						StatEntry jp = group.GetEntries()[j];
						// The stat id enum is widened through int and uint before narrowing to one
						// byte.
						binaryWriter.Write(global::System.Convert.ToByte((uint)((int)jp.GetStatId())));
						binaryWriter.Write(jp.GetValue());
					}
				}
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
				// Starts a fresh list, discarding any groups held before. Truncated data makes a
				// read throw EndOfStreamException partway, leaving the groups read so far in the
				// list.
				this.SetStatGroups(new List<LootBatch>());
				int num = global::System.Convert.ToInt32(binaryReader.ReadByte());
				for (int i = 0; i < num; i++)
				{
					// This is the byte Serialize wrote from GetLevel. It is passed back as the
					// first LootBatch constructor argument.
					int display = global::System.Convert.ToInt32(binaryReader.ReadByte());
					int num2 = global::System.Convert.ToInt32(binaryReader.ReadByte());
					List<StatEntry> list = new List<StatEntry>();
					for (int j = 0; j < num2; j++)
					{
						InGameStatId statType = (InGameStatId)global::System.Convert.ToUInt32(binaryReader.ReadByte());
						uint statValue = binaryReader.ReadUInt32();
						list.Add(new StatEntry(statType, statValue));
					}
					this.GetStatGroups().Add(new LootBatch(display, list));
				}
			}
		}
	}

	private List<LootBatch> statGroups;
}
