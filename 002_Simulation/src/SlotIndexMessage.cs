/*
 * Network message that carries one integer encoded as a single byte.
 */
using System;
using System.IO;

internal sealed class SlotIndexMessage : SerializableBase
{
    int _value;

    public SlotIndexMessage(int value)
    {
        SetValue(value);
    }

    public SlotIndexMessage(byte[] data) : base(data)
    {
    }

    internal int GetValue()
    {
        return _value;
    }

    void SetValue(int value)
    {
        _value = value;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            // Convert.ToByte throws OverflowException for values outside 0 to 255; the value 3
            // serializes to the one-byte array {3}.
            writer.Write(Convert.ToByte(GetValue()));
            return stream.ToArray();
        }
    }

    public override void Deserialize(byte[] data)
    {
        using (MemoryStream stream = new MemoryStream(data))
        using (BinaryReader reader = new BinaryReader(stream))
        {
            // Only the first byte is read, so the value is always between 0 and 255 and an empty
            // array throws.
            SetValue(Convert.ToInt32(reader.ReadByte()));
        }
    }
}
