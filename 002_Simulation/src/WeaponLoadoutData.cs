/*
 * Pairs a weapon slot index with an item descriptor and converts them to and from a 9-byte layout:
 * one byte of slot index, then the descriptor's category and size as 32-bit unsigned integers.
 */
using System;
using System.IO;

internal sealed class WeaponLoadoutData : SerializableBase
{
    public int slotIndex;
    public ItemDescriptor descriptor = new GenericItemDescriptor(ItemCategory.NotAWeapon, ItemSize.NotAWeapon);

    public WeaponLoadoutData() : base()
    {
    }

    public WeaponLoadoutData(byte[] data) : base(data)
    {
    }

    public void SetItem(int slotIndex, ItemDescriptor descriptor)
    {
        this.slotIndex = slotIndex;
        this.descriptor = descriptor;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream memoryStream = new MemoryStream())
        using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
        {
            // Convert.ToByte throws OverflowException for slot indexes outside 0 to 255.
            binaryWriter.Write(Convert.ToByte(slotIndex));
            binaryWriter.Write(Convert.ToUInt32((uint)descriptor.itemCategory));
            binaryWriter.Write(Convert.ToUInt32((uint)descriptor.itemSize));

            return memoryStream.ToArray();
        }
    }

    public override void Deserialize(byte[] data)
    {
        using (MemoryStream memoryStream = new MemoryStream(data))
        using (BinaryReader binaryReader = new BinaryReader(memoryStream))
        {
            slotIndex = Convert.ToInt32(binaryReader.ReadByte());
            // Writes into the existing descriptor object instead of creating a new one, so
            // anything holding that descriptor sees the loaded values.
            descriptor.itemCategory = (ItemCategory)binaryReader.ReadUInt32();
            descriptor.itemSize = (ItemSize)binaryReader.ReadUInt32();
        }
    }
}
