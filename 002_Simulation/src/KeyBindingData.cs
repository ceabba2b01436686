/*
 * Holds a slot/value pair and packs it into three bytes: the slot as one byte, then the value as a
 * little-endian 16-bit integer. The byte[] constructor hands the data to the base class.
 */
using System.IO;

sealed class KeyBindingData : SerializableBase
{
    public int Value;
    public int Slot;

    public KeyBindingData(byte[] data) : base(data)
    {
    }

    public KeyBindingData(int slot, int value)
    {
        Slot = slot;
        Value = value;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                // Casts truncate out-of-range input: Slot 300 is written as 44, and Value 70000 as
                // 4464.
                writer.Write((byte)Slot);
                writer.Write((short)Value);
                return stream.ToArray();
            }
        }
    }

    public override void Deserialize(byte[] data)
    {
        using (MemoryStream stream = new MemoryStream(data))
        {
            using (BinaryReader reader = new BinaryReader(stream))
            {
                // ReadByte yields 0 to 255, while ReadInt16 is signed, so a stored value above
                // 32767 is read back as negative.
                Slot = reader.ReadByte();
                Value = reader.ReadInt16();
            }
        }
    }
}
