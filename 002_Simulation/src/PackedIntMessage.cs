/*
 * Serializable message carrying four ints. Serialize writes them in field order as 16 bytes
 * through BinaryWriter, which writes little-endian 32-bit integers. Deserialize reads them back in
 * the same order, and the byte[] constructor hands the data to the base class.
 */
using System.IO;

sealed class PackedIntMessage : SerializableBase
{
    public int FirstValue;
    public int SecondValue;
    public int ThirdValue;
    public int FourthValue;

    public PackedIntMessage(int firstValue, int secondValue, int thirdValue, int fourthValue)
    {
        FirstValue = firstValue;
        SecondValue = secondValue;
        ThirdValue = thirdValue;
        FourthValue = fourthValue;
    }

    public PackedIntMessage(byte[] data) : base(data)
    {
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write(FirstValue);
                writer.Write(SecondValue);
                writer.Write(ThirdValue);
                writer.Write(FourthValue);
                // The array is taken after the four writes, while the stream is still open.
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
                // Fewer than 16 bytes makes ReadInt32 throw EndOfStreamException. Any bytes after
                // the fourth value are ignored.
                FirstValue = reader.ReadInt32();
                SecondValue = reader.ReadInt32();
                ThirdValue = reader.ReadInt32();
                FourthValue = reader.ReadInt32();
            }
        }
    }
}
