using System.Collections.Generic;
using System.IO;
using Simulation.Hardware.Weapons;
using UnityEngine;

internal sealed class EffectEndEvent : SerializableBase
{
    public int shooterId;
    public float timestamp;
    public TargetType targetType;
    public ItemSize itemSize;
    public float dispersionMultiplier;
    public float targetOffsetMultiplier;
    public float powerRequirement;
    public Vector3 dispersion;
    public Vector3 direction = Vector3.forward;
    public List<HitTarget> hitList = new List<HitTarget>();

    public EffectEndEvent()
    {
    }

    public EffectEndEvent(byte[] data) : base(data)
    {
    }

    public void AddForceToDispatch(int shooterId, float dispersionMultiplier, float targetOffsetMultiplier, List<HitTarget> hits, Vector3 dispersion, float powerRequirement, ItemSize itemSize, TargetType targetType, float timestamp)
    {
        this.shooterId = shooterId;
        this.dispersionMultiplier = dispersionMultiplier;
        this.targetOffsetMultiplier = targetOffsetMultiplier;
        this.dispersion = dispersion;
        this.direction = dispersion.sqrMagnitude > 0f ? dispersion.normalized : Vector3.forward;
        this.powerRequirement = powerRequirement;
        this.itemSize = itemSize;
        this.targetType = targetType;
        this.timestamp = timestamp;
        hitList.Clear();
        hitList.AddRange(hits);
    }

    public void AdvanceTimestamp()
    {
        timestamp += 0.001f;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            writer.Write((byte)shooterId);
            writer.Write((byte)targetType);
            writer.Write((short)itemSize);
            writer.Write(timestamp);
            writer.Write(dispersionMultiplier);
            writer.Write(targetOffsetMultiplier);
            writer.Write(powerRequirement);
            WriteVector(writer, dispersion);
            WriteVector(writer, direction);
            writer.Write((ushort)hitList.Count);
            for (int i = 0; i < hitList.Count; i++)
            {
                HitTarget hit = hitList[i];
                writer.Write(hit.targetId);
                writer.Write(hit.gridLocation.x);
                writer.Write(hit.gridLocation.y);
                writer.Write(hit.gridLocation.z);
            }
            return stream.ToArray();
        }
    }

    public override void Deserialize(byte[] data)
    {
        using (MemoryStream stream = new MemoryStream(data))
        using (BinaryReader reader = new BinaryReader(stream))
        {
            shooterId = reader.ReadByte();
            targetType = (TargetType)reader.ReadByte();
            itemSize = (ItemSize)reader.ReadInt16();
            timestamp = reader.ReadSingle();
            dispersionMultiplier = reader.ReadSingle();
            targetOffsetMultiplier = reader.ReadSingle();
            powerRequirement = reader.ReadSingle();
            dispersion = ReadVector(reader);
            direction = ReadVector(reader);
            int count = reader.ReadUInt16();
            hitList.Clear();
            for (int i = 0; i < count; i++)
            {
                HitTarget hit = new HitTarget();
                hit.targetId = reader.ReadInt32();
                hit.gridLocation.x = reader.ReadByte();
                hit.gridLocation.y = reader.ReadByte();
                hit.gridLocation.z = reader.ReadByte();
                hitList.Add(hit);
            }
        }
    }

    static void WriteVector(BinaryWriter writer, Vector3 value)
    {
        writer.Write(value.x);
        writer.Write(value.y);
        writer.Write(value.z);
    }

    static Vector3 ReadVector(BinaryReader reader)
    {
        return new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
    }
}
