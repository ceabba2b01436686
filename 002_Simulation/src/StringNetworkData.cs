/*
 * Carries a text message, writing it as an int32 length prefix followed by its ASCII bytes and
 * reading it back the same way.
 */
using System.IO;
using System.Text;

internal sealed class StringNetworkData : SerializableBase
{
    public string Text;

    /// <summary>
    /// senderId is not serialized; it is carried only by the copy constructor or by direct
    /// assignment.
    /// </summary>
    public int senderId;

    public StringNetworkData(byte[] data) : base(data)
    {
    }

    public StringNetworkData(string text)
    {
        Text = text;
    }

    public StringNetworkData(StringNetworkData other)
    {
        Text = other.Text;
        senderId = other.senderId;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                // The prefix is a character count, and ASCII gives one byte per character, so it
                // matches the byte count.
                writer.Write(Text.Length);
                writer.Write(Encoding.ASCII.GetBytes(Text));
            }

            return stream.ToArray();
        }
    }

    public override void Deserialize(byte[] data)
    {
        using (MemoryStream stream = new MemoryStream(data))
        {
            using (BinaryReader reader = new BinaryReader(stream))
            {
                int length = reader.ReadInt32();
                Text = Encoding.ASCII.GetString(reader.ReadBytes(length));
            }
        }
    }
}
