/*
 * Holds a table of uint-to-uint entries with a category and a weight, and converts it to and from
 * a compact binary form. Serialize and Deserialize use the same field order, so bytes written by
 * one are read back by the other.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class WeightedTable : SerializableBase
{
    Dictionary<uint, uint> _entries;
    CategoryKind _category;
    float _weight;

    public WeightedTable(Dictionary<uint, uint> entries, CategoryKind category, float weight)
    {
        SetCategory(category);
        SetEntries(entries);
        SetWeight(weight);
    }

    //Used for Deserialization
    public WeightedTable(byte[] bytes) : base(bytes)
    {
    }

    public Dictionary<uint, uint> GetEntries()
    {
        return _entries;
    }

    void SetEntries(Dictionary<uint, uint> value)
    {
        _entries = value;
    }

    public CategoryKind GetCategory()
    {
        return _category;
    }

    void SetCategory(CategoryKind value)
    {
        _category = value;
    }

    public float GetWeight()
    {
        return _weight;
    }

    void SetWeight(float value)
    {
        _weight = value;
    }

    public override byte[] Serialize()
    {
        byte[] bytes;

        using (MemoryStream memory_stream = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(memory_stream))
            {
                // Layout: one category byte, a 4-byte float weight, a 4-byte entry count, then
                // each key and value as 4-byte uints, so two entries take 1 + 4 + 4 + 16 = 25
                // bytes. Convert.ToByte throws OverflowException for a category value outside 0 to
                // 255.
                writer.Write(Convert.ToByte((int)GetCategory()));
                writer.Write(GetWeight());
                writer.Write(GetEntries().Count);

                foreach (KeyValuePair<uint, uint> counter in GetEntries()) 
                {
                    writer.Write(counter.Key);
                    writer.Write(counter.Value);
                }

                bytes = memory_stream.ToArray();
            }
        }

        return bytes;
    }

    public override void Deserialize(byte[] bytes)
    {
        // Entries are replaced, not merged; a repeated key in the data makes Dictionary.Add throw
        // ArgumentException, and data shorter than the count implies throws EndOfStreamException.
        SetEntries(new Dictionary<uint, uint>());

        using (MemoryStream memory_stream = new MemoryStream(bytes))
        {
            using (BinaryReader reader = new BinaryReader(memory_stream))
            {
                SetCategory((CategoryKind)Convert.ToInt32(reader.ReadByte()));
                SetWeight(reader.ReadSingle());
                int counterCount = reader.ReadInt32();

                for (int i = 0; i < counterCount; ++i)
                {
                    uint cellID = reader.ReadUInt32();
                    uint count = reader.ReadUInt32();
                    GetEntries().Add(cellID, count);
                }
            }
        }
    }
}
