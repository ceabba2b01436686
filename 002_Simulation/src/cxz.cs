using System.IO;

internal sealed class cxz : SerializableBase
{
    public int agki;

    public cxz()
    {
    }

    public cxz(byte[] data) : base(data)
    {
    }

    public void agkj(int machineId)
    {
        agki = machineId;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            writer.Write(agki);
            return stream.ToArray();
        }
    }

    public override void Deserialize(byte[] data)
    {
        using (MemoryStream stream = new MemoryStream(data))
        using (BinaryReader reader = new BinaryReader(stream))
        {
            agki = reader.ReadInt32();
        }
    }
}
