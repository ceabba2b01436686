using System.IO;

internal sealed class VisibilityChangeData : SerializableBase
{
    public int MachineId;

    public VisibilityChangeData()
    {
    }

    public VisibilityChangeData(byte[] data) : base(data)
    {
    }

    public void agkj(int machineId)
    {
        MachineId = machineId;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            writer.Write(MachineId);
            return stream.ToArray();
        }
    }

    public override void Deserialize(byte[] data)
    {
        using (MemoryStream stream = new MemoryStream(data))
        using (BinaryReader reader = new BinaryReader(stream))
        {
            MachineId = reader.ReadInt32();
        }
    }
}
