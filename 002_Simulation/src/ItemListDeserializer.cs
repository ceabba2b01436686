/*
 * Reads a robot-shop item list from a byte array: a 32-bit count followed by that many records.
 * Each record is read by PersistedRecord, wrapped in RobotShopItemState and added to Items.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class ItemListDeserializer {
    public List<RobotShopItemState> Items;

    public ItemListDeserializer(byte[] data) {
        using (MemoryStream stream = new MemoryStream(data)) {
            using (BinaryReader reader = new BinaryReader(stream)) {
                // BinaryReader reads little-endian. A negative count makes the List constructor
                // throw, and too few bytes end in an EndOfStreamException.
                int count = reader.ReadInt32();
                this.Items = new List<RobotShopItemState>(count);
                for (int i = 0; i < count; i++) {
                    this.Items.Add(new RobotShopItemState(new PersistedRecord(reader)));
                }
            }
        }
    }
}
