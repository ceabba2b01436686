using System.IO;
using UnityEngine;

internal sealed class ShieldRequest : SerializableBase
{
    public Vector3 position;

    public Quaternion rotation;

    public int ownerId;

    public ShieldRequest()
    {
    }

    public ShieldRequest(byte[] data) : base(data)
    {
    }

    public ShieldRequest WithTransform(Vector3 position, Quaternion rotation, int ownerId)
    {
        this.position = position;
        this.rotation = rotation;
        this.ownerId = ownerId;
        return this;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write(position.x);
                writer.Write(position.y);
                writer.Write(position.z);
                writer.Write(rotation.x);
                writer.Write(rotation.y);
                writer.Write(rotation.z);
                writer.Write(rotation.w);
                writer.Write((byte)ownerId);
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
                position = new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
                rotation = new Quaternion(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
                ownerId = reader.ReadByte();
            }
        }
    }
}
