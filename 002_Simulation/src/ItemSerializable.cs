/// <summary>
/// Holds an item's rarity, tier, level, tint and category and turns them into a compact binary
/// record and back: the first three values take one byte each, then come the three tint components,
/// then the category as a 4-byte integer, read back in the same order.
/// </summary>
internal sealed class ItemSerializable : SerializableBase {

 public int Rarity;

 public int Tier;

 public int Level;

 public Byte3 Tint;

 public ItemCategory Category;

 public ItemSerializable(byte[] data) : base(data) {
 }

 public ItemSerializable(int rarity, int tier, int level, Byte3 tint, ItemCategory category) {
  this.Rarity = rarity;
  this.Tier = tier;
  this.Level = level;
  this.Tint = tint;
  this.Category = category;
 }

 public override byte[] Serialize() {
  using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
   using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream)) {
    // Casting to byte keeps only the low 8 bits, so values above 255 do not round-trip; 300 is
    // stored and read back as 44.
    writer.Write((byte) this.Rarity);
    writer.Write((byte) this.Tier);
    writer.Write((byte) this.Level);
    writer.Write(this.Tint.x);
    writer.Write(this.Tint.y);
    writer.Write(this.Tint.z);
    writer.Write((int) this.Category);
    return stream.ToArray();
   }
  }
 }

 public override void Deserialize(byte[] data) {
  using (System.IO.MemoryStream stream = new System.IO.MemoryStream(data)) {
   using (System.IO.BinaryReader reader = new System.IO.BinaryReader(stream)) {
    this.Rarity = reader.ReadByte();
    this.Tier = reader.ReadByte();
    this.Level = reader.ReadByte();
    byte x = reader.ReadByte();
    byte y = reader.ReadByte();
    byte z = reader.ReadByte();
    this.Tint = new Byte3(x, y, z);
    this.Category = (ItemCategory) reader.ReadInt32();
   }
  }
 }
}
