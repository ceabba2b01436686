/*
 * Holds a slot number and a UInt32 timestamp and converts them to and from a 5-byte binary form.
 * Serialize writes the slot as one byte, then the timestamp little-endian through BinaryWriter.
 * Slot 3 with timestamp 1000 becomes 03 E8 03 00 00. Deserialize reads them back in the same
 * order.
 */
using System;
using System.IO;

internal sealed class SlotTimestampData : SerializableBase
{
    private int slot;
    private uint timestamp;

    public SlotTimestampData(int slotValue, uint timestampValue)
    {
        SetSlot(slotValue);
        SetTimestamp(timestampValue);
    }
    
    public SlotTimestampData(byte[] data) : base(data)
    {
    }

    public int GetSlot()
    {
        return slot;
    }
    
    private void SetSlot(int value)
    {
        slot = value;
    }
    
    public uint GetTimestamp()
    {
        return timestamp;
    }
    
    private void SetTimestamp(uint value)
    {
        timestamp = value;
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
                // Convert.ToByte throws OverflowException for slots outside 0 to 255.
                writer.Write(Convert.ToByte(GetSlot()));
                writer.Write(GetTimestamp());
                return stream.ToArray();
            }
        }
    }

    public override void Deserialize(byte[] data)
    {
        MemoryStream stream;
        stream = new MemoryStream(data);
        using (stream)
        {
            BinaryReader reader;
            reader = new BinaryReader(stream);
            using (reader)
            {
                SetSlot(Convert.ToInt32(reader.ReadByte()));
                // Fewer than 5 bytes make this read throw EndOfStreamException after the slot has
                // been set.
                SetTimestamp(reader.ReadUInt32());
            }
        }
    }
}
