/*
 * Carries one unsigned 32-bit id and converts it to and from a byte payload through the base
 * class's Serialize and Deserialize overrides.
 */
using ExitGames.Client.Photon;
using System.IO;

sealed class IdentifierMessage : SerializableBase
{
    uint id;
    public IdentifierMessage(uint id)
    {
        SetId(id);
    }

    public IdentifierMessage(byte[] data) : base(data)
    {
    }

    public uint GetId()
    {
        return id;
    }

    void SetId(uint value)
    {
        id = value;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream mem = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(mem))
            {
                // BinaryWriter writes a uint as four little-endian bytes, so the payload is always
                // exactly four bytes long.
                writer.Write(GetId());

                return mem.ToArray();
            }
        }
    }

    public override void Deserialize(byte[] receivedEventData)
    {
        using (MemoryStream mem = new MemoryStream(receivedEventData))
        {
            using (BinaryReader reader = new BinaryReader(mem))
            {
                // Reads only the first four bytes, so extra bytes are ignored; an array shorter
                // than four bytes makes ReadUInt32 throw EndOfStreamException.
                SetId(reader.ReadUInt32());
            }
        }
    }
}
