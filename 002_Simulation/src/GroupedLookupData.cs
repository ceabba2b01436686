/*
 * Serializable map from small integer group keys to tables of uint pairs, written to and read from
 * a compact little-endian byte layout with BinaryWriter and BinaryReader. Serialize writes a
 * one-byte group count; for each group it writes a one-byte key, a four-byte entry count and then
 * each pair as two four-byte values. Deserialize replaces the map and reads the same layout back.
 * Example: one group with key 3 holding two pairs takes 1 + 1 + 4 + 2×8 = 22 bytes.
 */
using System;
using System.Collections.Generic;

internal class GroupedLookupData : SerializableBase
{
    /// <summary>
    /// Group keys and the group count must stay within 0–255, because both are written as a single
    /// byte.
    /// </summary>
    private Dictionary<int, Dictionary<uint, uint>> entries;

    public GroupedLookupData(Dictionary<int, Dictionary<uint, uint>> newData)
    {
        this.SetEntries(newData);
    }

    /// <summary>
    /// Passes the raw bytes to the SerializableBase constructor.
    /// </summary>
    public GroupedLookupData(byte[] data) : base(data)
    {
    }

    public Dictionary<int, Dictionary<uint, uint>> Entries()
    {
        return this.entries;
    }

    protected void SetEntries(Dictionary<int, Dictionary<uint, uint>> a)
    {
        this.entries = a;
    }

    public override byte[] Serialize()
    {
        byte[] result;
        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        using (System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(memoryStream))
        {
            // Convert.ToByte throws OverflowException for a count above 255, and so does the key
            // conversion below for a key outside 0–255.
            binaryWriter.Write(Convert.ToByte(this.Entries().Count));
            using (Dictionary<int, Dictionary<uint, uint>>.Enumerator groupEnumerator = this.Entries().GetEnumerator())
            {
                while (groupEnumerator.MoveNext())
                {
                    KeyValuePair<int, Dictionary<uint, uint>> group = groupEnumerator.Current;
                    binaryWriter.Write(Convert.ToByte(group.Key));
                    // Unlike the group count, each group's entry count takes a full Int32.
                    binaryWriter.Write(group.Value.Keys.Count);
                    using (Dictionary<uint, uint>.Enumerator entryEnumerator = group.Value.GetEnumerator())
                    {
                        while (entryEnumerator.MoveNext())
                        {
                            KeyValuePair<uint, uint> entry = entryEnumerator.Current;
                            binaryWriter.Write(entry.Key);
                            binaryWriter.Write(entry.Value);
                        }
                    }
                }
            }
            result = memoryStream.ToArray();
        }
        return result;
    }

    public override void Deserialize(byte[] data)
    {
        // Starts from a new empty map, so nothing from an earlier state is kept.
        this.SetEntries(new Dictionary<int, Dictionary<uint, uint>>());
        using (System.IO.MemoryStream input = new System.IO.MemoryStream(data))
        {
            using (System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(input))
            {
                int groupCount = Convert.ToInt32(binaryReader.ReadByte());
                for (int i = 0; i < groupCount; i++)
                {
                    int key = Convert.ToInt32(binaryReader.ReadByte());
                    Dictionary<uint, uint> dictionary = new Dictionary<uint, uint>();
                    // The group is added before its entries are read; a repeated group key in the
                    // data makes Add throw.
                    this.Entries().Add(key, dictionary);
                    // A truncated buffer makes the reads here throw EndOfStreamException.
                    int entryCount = binaryReader.ReadInt32();
                    for (int j = 0; j < entryCount; j++)
                    {
                        uint entryKey = binaryReader.ReadUInt32();
                        uint value = binaryReader.ReadUInt32();
                        dictionary.Add(entryKey, value);
                    }
                }
            }
        }
    }
}
