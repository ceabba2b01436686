/*
 * Serializable pair of an int-to-int dictionary and a flag. BinaryWriter writes the count, then
 * the key/value pairs, then the flag, and Deserialize reads them back in the same order.
 */
using System.Collections.Generic;
using System.IO;

sealed class IntDictionaryState : SerializableBase
{
    IDictionary<int, int> _entries;
    bool _flag;

    public IntDictionaryState(IDictionary<int, int> entries, bool flag)
    {
        SetEntries(entries);
        SetFlag(flag);
    }

    public IntDictionaryState(byte[] data) : base(data)
    {
    }

    public IDictionary<int, int> Entries()
    {
        return _entries;
    }

    void SetEntries(IDictionary<int, int> entries)
    {
        _entries = entries;
    }

    public bool Flag()
    {
        return _flag;
    }

    void SetFlag(bool flag)
    {
        _flag = flag;
    }

    /// <summary>
    /// Layout is an Int32 count, then count pairs of Int32 key and Int32 value, then one Boolean
    /// byte. Example: {5: 7} with true takes 4 + 8 + 1 = 13 bytes. Pairs are written in the
    /// dictionary's enumeration order.
    /// </summary>
    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            writer.Write(Entries().Count);

            foreach (KeyValuePair<int, int> entry in Entries())
            {
                writer.Write(entry.Key);
                writer.Write(entry.Value);
            }

            writer.Write(Flag());

            return stream.ToArray();
        }
    }

    /// <summary>
    /// Always replaces the entries with a new Dictionary. If a key appears twice in the data, the
    /// last value wins.
    /// </summary>
    public override void Deserialize(byte[] data)
    {
        SetEntries(new Dictionary<int, int>());

        using (MemoryStream stream = new MemoryStream(data))
        using (BinaryReader reader = new BinaryReader(stream))
        {
            int count = reader.ReadInt32();

            for (int i = 0; i < count; i++)
            {
                int key = reader.ReadInt32();
                int value = reader.ReadInt32();
                Entries()[key] = value;
            }

            SetFlag(reader.ReadBoolean());
        }
    }
}
