/*
 * Serializes a weapon's spin, tier and level into six bytes: a tier byte, a level byte, then the
 * spin as a four-byte float. Deserialize reads them back in the same order.
 */
using System.IO;

internal sealed class WeaponSpinData : SerializableBase
{
    public float Spin;
    public int Tier;
    public int Level;

    public WeaponSpinData(byte[] data) : base(data)
    {
    }

    /// <summary>
    /// Level is not set here and stays 0.
    /// </summary>
    public WeaponSpinData(float spin, int tier)
    {
        Spin = spin;
        Tier = tier;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                // The casts keep only the low 8 bits; for example, a Tier of 300 is written and
                // read back as 44.
                writer.Write((byte)Tier);
                writer.Write((byte)Level);
                writer.Write(Spin);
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
                Tier = reader.ReadByte();
                Level = reader.ReadByte();
                Spin = reader.ReadSingle();
            }
        }
    }
}
