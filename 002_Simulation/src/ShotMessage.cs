/*
 * Carries one shot: shooter, weapon descriptor, shot count, origin, direction, the list of hit
 * targets and a timestamp. Serialize writes them in a fixed binary order and Deserialize reads
 * them back in exactly that order, so a change to one side must be mirrored in the other. Hits are
 * stored as runs of consecutive entries that share the same axis, and each run is written once
 * with its axis and its length.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

internal sealed class ShotMessage : SerializableBase
{
    public int shooterId;
    public Vector3 origin;
    public Vector3 direction;
    public int shotCount;
    private float _timestamp;
    /// <summary>
    /// Deserialize overwrites this object's category and size in place, so a descriptor shared
    /// through Initialize is changed too.
    /// </summary>
    public ItemDescriptor weaponItem = new GenericItemDescriptor(ItemCategory.NotAWeapon, ItemSize.NotAWeapon);
    public List<HitTarget> hitList = new List<HitTarget>();

    public ShotMessage() {}

    public ShotMessage (byte[] data) : base(data) {}

    public float GetTimestamp () { return _timestamp; }

    private void SetTimestamp (float value) { _timestamp = value; }
    
    /// <summary>
    /// Stores the given hit list by reference rather than copying it.
    /// </summary>
    public void Initialize(int playerID, Vector3 spawnPosition, Vector3 spawnDir, ItemDescriptor weaponType, 
                      List<HitTarget> projectiles, float totalTime, int sequenceNumber)
    {
        shooterId = playerID;
        origin = spawnPosition;
        direction = spawnDir;
        weaponItem = weaponType;
        shotCount = sequenceNumber;
        hitList = projectiles;
        SetTimestamp(totalTime);
    }
    
    public void AdvanceTimestamp()
    {
        // Moves the timestamp forward by 0.001 on each call.
        SetTimestamp(GetTimestamp() + 0.001f);
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            // Shooter id and shot count are cast to a byte, so only values 0 to 255 survive the
            // round trip.
            writer.Write((byte)shooterId);
            writer.Write((short)weaponItem.itemCategory);
            writer.Write((short)weaponItem.itemSize);
            writer.Write((byte)shotCount);
            writer.Write(FixedPointCodec.Compress(origin.x, FixedPointCodec.CompressionPrecision.Position));
            writer.Write(FixedPointCodec.Compress(origin.y, FixedPointCodec.CompressionPrecision.Position));
            writer.Write(FixedPointCodec.Compress(origin.z, FixedPointCodec.CompressionPrecision.Position));
            writer.Write(FixedPointCodec.Compress(direction.x, FixedPointCodec.CompressionPrecision.Direction));
            writer.Write(FixedPointCodec.Compress(direction.y, FixedPointCodec.CompressionPrecision.Direction));
            writer.Write(FixedPointCodec.Compress(direction.z, FixedPointCodec.CompressionPrecision.Direction));
            
            int currAxis = 0;
            List<byte> axesWritten = new List<byte>();
            List<int> currAxisProjCount = new List<int>();
            
            // Builds run boundaries: a new run starts at the first hit and wherever the axis
            // differs from the previous one. For axes 2, 2, 5, 2 the runs are axis 2, 5 and 2,
            // starting at indexes 0, 2 and 3.
            for (int i = 0; i < hitList.Count; i++)
            {
                if (axesWritten.Count == 0 || currAxis != hitList[i].axis)
                {
                    currAxis = (byte)hitList[i].axis;
                    axesWritten.Add((byte)currAxis);
                    currAxisProjCount.Add(i);
                }
            }
            // With the end bound 4 in that example, consecutive differences give run lengths 2, 1
            // and 1.
            currAxisProjCount.Add(hitList.Count); // add end bounds
            
            int multiProjIndex = 0;
            int multiRowLength;
            // The run count must fit in one byte and each run length in an unsigned 16-bit value.
            writer.Write((byte)axesWritten.Count); // stores number of axis for serialization
            for (int i = 0; i < axesWritten.Count; i++)
            {
                writer.Write(axesWritten[i]); // stores current axis identifier for serialization
                multiRowLength = (ushort)(currAxisProjCount[i + 1] - currAxisProjCount[i]);
                writer.Write((ushort)multiRowLength); // stores number of projectile datas
                HitTarget targetPr;
                
                for (int j = 0; j < multiRowLength; j++)
                {
                    // Runs are contiguous, so a single index walking the whole list visits hits in
                    // the same order they were grouped.
                    targetPr = hitList[multiProjIndex++];
                    writer.Write(targetPr.cell.x);
                    writer.Write(targetPr.cell.y);
                    writer.Write(targetPr.cell.z);
                    writer.Write(targetPr.flipped); // flipped bool
                    // A flipped hit omits its target id, and Deserialize skips reading it under
                    // the same condition.
                    if (!targetPr.flipped)
                    {
                        writer.Write(targetPr.targetId);
                    }
                }
            }
            // The timestamp goes last, as a full float.
            writer.Write(GetTimestamp());

            return stream.ToArray();
        }
    }

    public override void Deserialize (byte[] data)
    {
        using (MemoryStream stream = new MemoryStream(data))
        using (BinaryReader reader = new BinaryReader(stream))
        {
            shooterId = reader.ReadByte();
            weaponItem.itemCategory = (ItemCategory)reader.ReadInt16();
            weaponItem.itemSize = (ItemSize)reader.ReadInt16();
            shotCount = reader.ReadByte();
            // Origin uses Position precision and direction uses Direction precision, matching the
            // writes.
            origin.x = FixedPointCodec.Decompress(reader.ReadInt16(), FixedPointCodec.CompressionPrecision.Position);
            origin.y = FixedPointCodec.Decompress(reader.ReadInt16(), FixedPointCodec.CompressionPrecision.Position);
            origin.z = FixedPointCodec.Decompress(reader.ReadInt16(), FixedPointCodec.CompressionPrecision.Position);
            direction.x = FixedPointCodec.Decompress(reader.ReadInt16(), FixedPointCodec.CompressionPrecision.Direction);
            direction.y = FixedPointCodec.Decompress(reader.ReadInt16(), FixedPointCodec.CompressionPrecision.Direction);
            direction.z = FixedPointCodec.Decompress(reader.ReadInt16(), FixedPointCodec.CompressionPrecision.Direction);
            
            byte axisWritten = reader.ReadByte(); // grabs count stored for number of axes
            int multiRowLength;
            for (int i = 0; i < axisWritten; i++)
            {
                int readAxis = reader.ReadByte(); // grab axis
                multiRowLength = reader.ReadUInt16(); // grab number of projectiles recorded
                
                for (int j = 0; j < multiRowLength; j++)
                {
                    HitTarget targetPr;
                    targetPr = new HitTarget();
                    targetPr.axis = readAxis;
                    // Cell components are read back as single bytes.
                    targetPr.cell.x = reader.ReadByte();
                    targetPr.cell.y = reader.ReadByte();
                    targetPr.cell.z = reader.ReadByte();
                    targetPr.flipped = reader.ReadBoolean(); // flipped bool
                    if (!targetPr.flipped)
                    {
                        targetPr.targetId = reader.ReadInt32();
                    }
                    // Decoded hits are appended to the existing list rather than replacing it.
                    hitList.Add(targetPr);
                }
            }
            SetTimestamp(reader.ReadSingle());
        }
    }
}
