using System.IO;

internal sealed class MachineDestroyedData : SerializableBase
{
    public int id;

    public MachineDestroyedData(int id)
    {
        this.id = id;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write(id);
                return stream.ToArray();
            }
        }
    }
}
