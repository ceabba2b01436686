using System.IO;

internal sealed class OwnerIdMessage : SerializableBase
{
    private int m_ownerId;

    public OwnerIdMessage(int ownerId)
    {
      this.SetOwnerId(ownerId);
    }

    public OwnerIdMessage(byte[] rawData)
      : base(rawData)
    {
    }

    public int GetOwnerId()
    {
      return this.m_ownerId;
    }

    private void SetOwnerId(int ownerId)
    {
      this.m_ownerId = ownerId;
    }

    public override byte[] Serialize()
    {
      using (MemoryStream output = new MemoryStream())
      {
        using (BinaryWriter binaryWriter = new BinaryWriter((Stream) output))
        {
          binaryWriter.Write((byte) this.GetOwnerId());
          return output.ToArray();
        }
      }
    }

    public override void Deserialize(byte[] pData)
    {
      using (MemoryStream memoryStream = new MemoryStream(pData))
      {
        using (BinaryReader binaryReader = new BinaryReader((Stream) memoryStream))
        {
          this.SetOwnerId(binaryReader.ReadByte());
        }
      }
    }
}
