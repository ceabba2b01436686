/*
 * Holds an item pickup's equipped flag, level, quantity and category, and turns them into a fixed
 * seven-byte record and back. Deserialize must read the fields in the same order that Serialize
 * writes them.
 */
using System.IO;

internal sealed class ItemPickupData : SerializableBase
{
    public bool IsEquipped;
    public int Level;
    public int Quantity;
    public ItemCategory Category;

    public ItemPickupData()
    {
    }

    public ItemPickupData(byte[] serializedBytes) : base(serializedBytes)
    {
    }

    public ItemPickupData Set(bool isEquipped, int level, int quantity, ItemCategory category)
    {
        IsEquipped = isEquipped;
        Level = level;
        Quantity = quantity;
        Category = category;

        return this;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write(IsEquipped);
                // Level and quantity are stored as one byte each, keeping only the low 8 bits, so
                // 300 comes back as 44 and values above 255 do not round-trip.
                writer.Write((byte)Level);
                writer.Write((byte)Quantity);
                writer.Write((int)Category);

                return stream.ToArray();
            }
        }
    }

    /// <summary>
    /// Reads the layout written by Serialize: one bool byte, two single bytes, then a four-byte
    /// category.
    /// </summary>
    public override void Deserialize(byte[] serializedBytes)
    {
        using (MemoryStream stream = new MemoryStream(serializedBytes))
        {
            using (BinaryReader reader = new BinaryReader(stream))
            {
                IsEquipped = reader.ReadBoolean();
                Level = reader.ReadByte();
                Quantity = reader.ReadByte();
                Category = (ItemCategory)reader.ReadInt32();
            }
        }
    }
}
