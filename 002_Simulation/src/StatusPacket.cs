/*
 * Serializes a battle status into 9 bytes: cubes used as a 4-byte int, the winner flag as one
 * byte, and the CPU earned as a 4-byte int stored in the Slot field.
 */
using System.IO;

internal sealed class StatusPacket : SerializableBase
{
    public StatusPacket()
    {
    }

    public StatusPacket(byte[] data) : base(data)
    {
    }

    public void Set(int cubesUsed, bool isWinner, int cpuEarned)
    {
        this.cubesUsed = cubesUsed;
        this.isWinner = isWinner;
        // Slot holds the CPU earned value and is the third field written and read.
        this.Slot = cpuEarned;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                binaryWriter.Write(this.cubesUsed);
                binaryWriter.Write(this.isWinner);
                binaryWriter.Write(this.Slot);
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
                // Fields are read back in the order Serialize writes them. Shorter input throws
                // EndOfStreamException.
                this.cubesUsed = binaryReader.ReadInt32();
                this.isWinner = binaryReader.ReadBoolean();
                this.Slot = binaryReader.ReadInt32();
            }
        }
    }

    public int cubesUsed;

    public bool isWinner;

    public int Slot;
}
