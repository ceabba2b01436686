/*
 * Holds a two-level map from int group keys to uint-to-uint dictionaries and converts it to and
 * from a compact binary form. Serialize writes one byte for the group count, then for each group
 * one byte for its key, an Int32 entry count, and each entry as two UInt32s, all little-endian
 * through BinaryWriter. Deserialize reads the same layout back into a new map. For example, {3:
 * {10: 20}} becomes 01 03 01 00 00 00 0A 00 00 00 14 00 00 00, which is 14 bytes.
 */
using System.IO;
using System.Collections.Generic;

internal sealed class NestedMapData : SerializableBase
{
    private Dictionary<int, Dictionary<uint, uint>> map;
    
    public NestedMapData(Dictionary<int, Dictionary<uint, uint>> value)
    {
        SetData(value);
    }
    
    public NestedMapData(byte[] data) : base(data)
    {
    }
    
    public Dictionary<int, Dictionary<uint, uint>> GetData()
    {
        return map;
    }
    
    private void SetData(Dictionary<int, Dictionary<uint, uint>> value)
    {
        map = value;
    }
    
    public override byte[] Serialize()
    {
        MemoryStream stream;
        stream = new MemoryStream();
        using (stream)
        {
            BinaryWriter writer;
            writer = new BinaryWriter(stream);
            using (writer)
            {
                // Convert.ToByte throws OverflowException when there are more than 255 groups or a
                // group key lies outside 0 to 255, so those limits bound what can be serialized.
                writer.Write(System.Convert.ToByte(GetData().Count));
                using (Dictionary<int, Dictionary<uint, uint>>.Enumerator outer = GetData().GetEnumerator())
                {
                    while (outer.MoveNext())
                    {
                        KeyValuePair<int, Dictionary<uint, uint>> group;
                        group = outer.Current;
                        writer.Write(System.Convert.ToByte(group.Key));
                        writer.Write(group.Value.Keys.Count);
                        using (Dictionary<uint, uint>.Enumerator inner = group.Value.GetEnumerator())
                        {
                            while (inner.MoveNext())
                            {
                                KeyValuePair<uint, uint> pair;
                                pair = inner.Current;
                                writer.Write(pair.Key);
                                writer.Write(pair.Value);
                            }
                        }
                    }
                }

                return stream.ToArray();
            }
        }
    }
    
    public override void Deserialize(byte[] data)
    {
        MemoryStream stream;
        System.Collections.Generic.Dictionary<uint, uint> entries;
        int groupKey;
        int entryIndex;
        // The map is replaced before reading. A truncated array throws EndOfStreamException and
        // leaves the groups read so far in place, and a repeated key makes Add throw.
        SetData(new Dictionary<int, Dictionary<uint, uint>>());
        stream = new MemoryStream(data);
        using (stream)
        {
            BinaryReader reader;
            reader = new BinaryReader(stream);
            using (reader)
            {
                {
                    int groupCount;
                    int groupIndex;
                    int entryCount;
                    groupCount = (int)reader.ReadByte();
                    for (groupIndex = 0; groupIndex < groupCount; groupIndex = groupIndex + 1)
                    {
                        groupKey = (int)reader.ReadByte();
                        entries = new Dictionary<uint, uint>();
                        GetData().Add(groupKey, entries);
                        entryCount = reader.ReadInt32();
                        for (entryIndex = 0; entryIndex < entryCount; entryIndex = entryIndex + 1)
                        {
                            uint key;
                            uint value;
                            key = reader.ReadUInt32();
                            value = reader.ReadUInt32();
                            entries.Add(key, value);
                        }
                    }
                }
            }
        }
    }
}
