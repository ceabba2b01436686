/*
 * Carries one inventory slot's item data and converts it to and from an 11-byte binary form. Slot,
 * quantity and durability take one byte each, and the item and stack ids take four bytes each.
 * Serialize and Deserialize use the same fixed order: slot, item id, stack id, quantity,
 * durability.
 */
using System.IO;

internal sealed class ItemSlotMessage : SerializableBase
{
    public ItemSlotMessage(int slot, uint itemId, uint stackId, int quantity, int durability)
    {
        Slot = slot;
        ItemId = itemId;
        StackId = stackId;
        Quantity = quantity;
        Durability = durability;
    }

    public ItemSlotMessage(byte[] buffer) : base(buffer)
    { }

    public int GetSlot() { return Slot; }

    private void SetSlot(int slot) { Slot = slot; }

    public uint GetItemId() { return ItemId; }

    private void SetItemId(uint id) { ItemId = id; }

    public uint GetStackId() { return StackId; }

    private void SetStackId(uint id) { StackId = id; }

    public int GetQuantity() { return Quantity; }

    private void SetQuantity(int q) { Quantity = q; }

    public int GetDurability() { return Durability; }

    private void SetDurability(int d) { Durability = d; }

    public override byte[] Serialize()
    {
        using (MemoryStream data = new MemoryStream())
        using (BinaryWriter wtr = new BinaryWriter(data))
        {
            // The three int fields are truncated to their low byte, so values outside 0–255 do not
            // survive a round trip. For example, a quantity of 300 is written as 44, and -1
            // becomes 255.
            wtr.Write((byte)GetSlot());
            // BinaryWriter writes the uint in little-endian order, which ReadUInt32 reads back the
            // same way.
            wtr.Write(GetItemId());
            wtr.Write(GetStackId());
            wtr.Write((byte)GetQuantity());
            wtr.Write((byte)GetDurability());

            return data.ToArray();
        }
    }

    public override void Deserialize(byte[] data)
    {
        using (MemoryStream mem = new MemoryStream(data))
        using (BinaryReader rdr = new BinaryReader(mem))
        {
            // Reads must mirror Serialize's order exactly; a buffer shorter than 11 bytes makes
            // BinaryReader throw EndOfStreamException.
            SetSlot(rdr.ReadByte());
            SetItemId(rdr.ReadUInt32());
            SetStackId(rdr.ReadUInt32());
            SetQuantity(rdr.ReadByte());
            SetDurability(rdr.ReadByte());
        }
    }

    private int Slot;

    private uint ItemId;

    private uint StackId;

    private int Quantity;

    private int Durability;
}
