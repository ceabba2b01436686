/*
 * Serializes a player id and an elapsed time in seconds into 8 bytes: a 4-byte int followed by a
 * 4-byte float, both little-endian as BinaryWriter writes them.
 */
using System.IO;

internal sealed class IntFloatPacket : SerializableBase
{
    public IntFloatPacket(int playerGuid, float timeElapsedInSeconds)
    {
        this.playerGuid = playerGuid;
        this.timeElapsedInSeconds = timeElapsedInSeconds;
    }

    public IntFloatPacket(byte[] data) : base(data)
    {
    }

    public override byte[] Serialize()
    {
        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                binaryWriter.Write(this.playerGuid);
                binaryWriter.Write(this.timeElapsedInSeconds);
                return memoryStream.ToArray();
            }
        }
    }

    public override void Deserialize(byte[] data)
    {
        using (MemoryStream memoryStream = new MemoryStream(data))
        {
            using (BinaryReader binaryReader = new BinaryReader(memoryStream))
            {
                // Reads must follow the write order. Input shorter than 8 bytes makes BinaryReader
                // throw EndOfStreamException, and any bytes after the first 8 are ignored.
                this.playerGuid = binaryReader.ReadInt32();
                this.timeElapsedInSeconds = binaryReader.ReadSingle();
            }
        }
    }

    public int playerGuid;

    public float timeElapsedInSeconds;
}
