using System.IO;

internal sealed class MegabotExpiredData : SerializableBase
{
    public int ClientId;

    public int SpawnPoint;

    public MegabotExpiredData(int clientId, int spawnPoint)
    {
        ClientId = clientId;
        SpawnPoint = spawnPoint;
    }

    public MegabotExpiredData(byte[] data)
      : base(data)
    {
    }

    public override byte[] Serialize()
    {
        using (MemoryStream output = new MemoryStream())
        {
            using (BinaryWriter binaryWriter = new BinaryWriter(output))
            {
                binaryWriter.Write(ClientId);
                binaryWriter.Write(SpawnPoint);
                return output.ToArray();
            }
        }
    }

    public override void Deserialize(byte[] data)
    {
        using (MemoryStream input = new MemoryStream(data))
        {
            using (BinaryReader binaryReader = new BinaryReader(input))
            {
                ClientId = binaryReader.ReadInt32();
                SpawnPoint = binaryReader.ReadInt32();
            }
        }
    }
}
