/*
 * Packs two ids, a label, a count, a position, a rotation and an offset vector into a compact byte
 * array, and restores them. Serialize writes the fields by hand in a fixed order, and Deserialize
 * reads them back in the same order. The fixed-point codec handles the three vectors, so any field
 * change must be made on both sides.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

internal sealed class TransformSnapshot2 : SerializableBase
{
    public int vehicleId;

    public int respawnId;

    public Vector3 position;
    public Quaternion rotation;

    public string Label;
    public int boltCount;

    public Vector3 Offset;

    public TransformSnapshot2(byte[] serializedBytes) : base(serializedBytes)
    {
    }

    public TransformSnapshot2(int vehicleId, int respawnId, Vector3 position, Quaternion rotation, string label, int boltCount, Vector3 offset)
    {
        this.vehicleId = vehicleId;
        this.respawnId = respawnId;
        this.Label = label;
        this.boltCount = boltCount;
        this.position = position;
        this.rotation = rotation;
        this.Offset = offset;
    }

    public override byte[] Serialize()
    {
        MemoryStream stream = new MemoryStream();

        try
        {
            // Each id keeps only its low 8 bits, so only 0 to 255 round-trip; Deserialize reads
            // them back as unsigned bytes.
            stream.WriteByte((byte)vehicleId);
            stream.WriteByte((byte)respawnId);

            ASCIIEncoding encoder = new ASCIIEncoding();
            // Label must not be null. It is prefixed with a 4-byte length and written as ASCII,
            // one byte per character, so characters outside ASCII come back as '?'.
            stream.Write(BitConverter.GetBytes(Label.Length), 0, 4);
            stream.Write(encoder.GetBytes(Label), 0, Label.Length);

            stream.Write(BitConverter.GetBytes(boltCount), 0, 4);

            var compPos = FixedPointCodec.Compress(position, FixedPointCodec.CompressionPrecision.Position);

            // Each compressed component is written as the first two bytes from BitConverter and
            // read back with ReadInt16.
            stream.Write(BitConverter.GetBytes(compPos.x), 0, 2);
            stream.Write(BitConverter.GetBytes(compPos.y), 0, 2);
            stream.Write(BitConverter.GetBytes(compPos.z), 0, 2);

            // Only three components of the compressed rotation are stored, and the codec's
            // decompression rebuilds the quaternion from them.
            var compRot = FixedPointCodec.CompressQuaternion(rotation, FixedPointCodec.CompressionPrecision.Rotation);

            stream.Write(BitConverter.GetBytes(compRot.x), 0, 2);
            stream.Write(BitConverter.GetBytes(compRot.y), 0, 2);
            stream.Write(BitConverter.GetBytes(compRot.z), 0, 2);

            var compVel = FixedPointCodec.Compress(Offset, FixedPointCodec.CompressionPrecision.Position);

            stream.Write(BitConverter.GetBytes(compVel.x), 0, 2);
            stream.Write(BitConverter.GetBytes(compVel.y), 0, 2);
            stream.Write(BitConverter.GetBytes(compVel.z), 0, 2);

            // Total size is 28 bytes plus the label length. A five-character label gives 33 bytes:
            // 1 and 1 for the ids, 4 for the length, 5 for the label, 4 for the count, and three
            // 6-byte vectors.
            var result = stream.ToArray();

            return result;
        }
        finally
        {
            stream.Dispose();
        }
    }

    /// <summary>
    /// A byte array shorter than that layout makes a later read throw partway through, after
    /// earlier fields have already been overwritten.
    /// </summary>
    public override void Deserialize(byte[] serializedBytes)
    {
        MemoryStream stream = new MemoryStream(serializedBytes);

        try
        {
            using (BinaryReader reader = new BinaryReader(stream))
            {
                vehicleId = reader.ReadByte();
                respawnId = reader.ReadByte();

                int strLength = reader.ReadInt32();

                ASCIIEncoding encoder = new ASCIIEncoding();

                Label = encoder.GetString(reader.ReadBytes(strLength));

                boltCount = reader.ReadInt32();

                FixedPointCodec.CompressedVector3 compPos = new FixedPointCodec.CompressedVector3();

                compPos.x = reader.ReadInt16();
                compPos.y = reader.ReadInt16();
                compPos.z = reader.ReadInt16();

                position = FixedPointCodec.Decompress(compPos, FixedPointCodec.CompressionPrecision.Position);


                FixedPointCodec.CompressedQuaternion compRot = new FixedPointCodec.CompressedQuaternion();

                compRot.x = reader.ReadInt16();
                compRot.y = reader.ReadInt16();
                compRot.z = reader.ReadInt16();

                rotation = FixedPointCodec.DecompressQuaternion(compRot, FixedPointCodec.CompressionPrecision.Rotation);



                FixedPointCodec.CompressedVector3 compVel = new FixedPointCodec.CompressedVector3();

                compVel.x = reader.ReadInt16();
                compVel.y = reader.ReadInt16();
                compVel.z = reader.ReadInt16();

                Offset = FixedPointCodec.Decompress(compVel, FixedPointCodec.CompressionPrecision.Position);
            }
        }
        finally
        {
            stream.Dispose();
        }
    }
}
