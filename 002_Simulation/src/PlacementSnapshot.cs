/*
 * Writes a list of TargetingData to a byte array and reads it back. The format starts with an
 * Int32 count. When the count is above zero, it is followed by one TargetId byte and one Range
 * float taken from the first item. Then each item writes its position, its direction compressed
 * with FixedPointCodec at Medium precision, one flags byte and one TargetKind byte.
 */
using Simulation.Hardware.Weapons;
using System.IO;
using Svelto.DataStructures;
using UnityEngine;

internal sealed class PlacementSnapshot : SerializableBase
{
    public PlacementSnapshot(FasterList<TargetingData> list)
    {
        items = list;
    }

    public PlacementSnapshot():this(new FasterList<TargetingData>())
    {
        
    }

    public PlacementSnapshot(byte[] data) : base(data)
    {
    }

    public override byte[] Serialize()
    {
        MemoryStream stream = new MemoryStream();
        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            writer.Write(items.Count);

            if (items.Count > 0)
            {
                // Only the first item's TargetId and Range are written, with the id cast to a
                // byte; on reading, every item gets these values.
                writer.Write((byte)items[0].TargetId);
                writer.Write(items[0].Range);
            }

            for (int i = 0; i < items.Count; i++)
            {
                var proj = items[i];
                writer.Write(proj.Position.x);
                writer.Write(proj.Position.y);
                writer.Write(proj.Position.z);
                writer.Write(FixedPointCodec.Compress(proj.Direction.x, FixedPointCodec.CompressionPrecision.Medium));
                writer.Write(FixedPointCodec.Compress(proj.Direction.y, FixedPointCodec.CompressionPrecision.Medium));
                writer.Write(FixedPointCodec.Compress(proj.Direction.z, FixedPointCodec.CompressionPrecision.Medium));
                
                // Flag bits, low bit first: canHitAir, canHitGround, isLocked, isVisible, isValid,
                // isFriendly; bits 6 and 7 stay zero. Example: canHitAir and isLocked give 1 | 4 =
                // 5.
                byte lethalBit = 0;
                lethalBit |= (byte)(proj.canHitAir ? 1 : 0);
                lethalBit |= (byte)(proj.canHitGround ? 1 << 1 : 0);
                lethalBit |= (byte)(proj.isLocked ? 1 << 2 : 0);
                lethalBit |= (byte)(proj.isVisible ? 1 << 3 : 0);
                lethalBit |= (byte)(proj.isValid ? 1 << 4 : 0);
                lethalBit |= (byte)(proj.isFriendly ? 1 << 5 : 0);
                stream.WriteByte(lethalBit);

                writer.Write((byte) proj.TargetKind);
            }

            return stream.ToArray();
        }
    }

    public override void Deserialize(byte[] data)
    {
        MemoryStream stream = new MemoryStream(data);
        using (BinaryReader reader = new BinaryReader(stream))
        {
            var length = reader.ReadInt32();
            if (length > 0)
            {
                // Capacity is capped by the bytes left, so a huge count in bad data does not
                // reserve a huge list: a count of 1000 with 40 bytes left gives capacity 40. The
                // loop still runs count times, and BinaryReader throws EndOfStreamException once
                // the data runs out.
                long remaining = stream.Length - stream.Position;
                items = new FasterList<TargetingData>(length < remaining ? length : (int)remaining);

                firstType = reader.ReadByte();
                firstValue = reader.ReadSingle();
            }
            else
            {
                items = new FasterList<TargetingData>();
            }

            for (int i = 0; i < length; i++)
            {
                var proj = new TargetingData();
                proj.TargetId = firstType;
                proj.Range = firstValue;

                proj.Position = new Byte3();

                // Reads the position as three single bytes into the Byte3.
                proj.Position.x = reader.ReadByte();
                proj.Position.y = reader.ReadByte();
                proj.Position.z = reader.ReadByte();
                proj.Direction.x = FixedPointCodec.Decompress(reader.ReadInt16(), FixedPointCodec.CompressionPrecision.Medium);
                proj.Direction.y = FixedPointCodec.Decompress(reader.ReadInt16(), FixedPointCodec.CompressionPrecision.Medium);
                proj.Direction.z = FixedPointCodec.Decompress(reader.ReadInt16(), FixedPointCodec.CompressionPrecision.Medium);

                // Decodes the flags with the same bit order that Serialize writes.
                var lethalBit = reader.ReadByte();
                proj.canHitAir = (lethalBit & 1) != 0;
                proj.canHitGround = ((lethalBit >> 1) & 1) != 0;
                proj.isLocked = ((lethalBit >> 2) & 1) != 0;
                proj.isVisible = ((lethalBit >> 3) & 1) != 0;
                proj.isValid = ((lethalBit >> 4) & 1) != 0;
                proj.isFriendly = ((lethalBit >> 5) & 1) != 0;

                proj.TargetKind = (TargetType)reader.ReadByte();
                items.Add(proj);
            }
        }
    }

    public FasterList<TargetingData> items;
    public int firstType;
    public float firstValue;
}
