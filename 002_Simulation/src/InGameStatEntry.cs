/*
 * A stat record for one owner, holding owner id, stat id, value and tick count. It serialises to a
 * fixed 10-byte layout: owner id and stat id as one byte each, then the value and the ticks as
 * 32-bit unsigned integers, little-endian as BinaryWriter writes them. Deserialize reads the same
 * order back. The byte[] constructor passes its bytes to the base class.
 */
using Svelto.ES.Legacy;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Svelto.Ticker;


internal sealed class InGameStatEntry : SerializableBase
{
    int _ownerId;
    InGameStatId _statId;
    uint _statValue;
    uint _statTicks;

    public InGameStatEntry(int id, InGameStatId stat, uint amount, uint capacity)
    {
        Initialize(id, stat, amount, capacity);
    }

    public InGameStatEntry(byte[] bytes) : base(bytes)
    {

    }

    public int GetOwnerId()
    {
        return _ownerId;
    }

    void SetOwnerId(int id)
    {
        _ownerId = id;
    }

    public InGameStatId GetStatId()
    {
        return _statId;
    }

    void SetStatId(InGameStatId stat)
    {
        _statId = stat;
    }

    public uint GetStatValue()
    {
        return _statValue;
    }

    void SetStatValue(uint amount)
    {
        _statValue = amount;
    }

    public uint GetStatTicks()
    {
        return _statTicks;
    }

    void SetStatTicks(uint capacity)
    {
        _statTicks = capacity;
    }

    public void Initialize(int id, InGameStatId stat, uint amount, uint capacity)
    {
        SetOwnerId(id);
        SetStatId(stat);
        SetStatValue(amount);
        SetStatTicks(capacity);
    }

    public override byte[] Serialize()
    {
        using (var ms = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(ms))
        {
            // Convert.ToByte throws OverflowException for owner ids outside 0–255 and for stat ids
            // above 255, so such values cannot be serialised.
            writer.Write(Convert.ToByte(GetOwnerId()));
            writer.Write(Convert.ToByte((UInt32)GetStatId())); //byte
            writer.Write(GetStatValue());
            writer.Write(GetStatTicks());

            // ToArray runs inside the using block, before the stream is disposed.
            return ms.ToArray();
        }
    }

    public override void Deserialize(byte[] bytes)
    {
        using (var ms = new MemoryStream(bytes))
        using (BinaryReader reader = new BinaryReader(ms))
        {
            // Field order must match Serialize exactly; a shorter array makes BinaryReader throw
            // at the end of the stream.
            SetOwnerId(Convert.ToInt32(reader.ReadByte()));
            SetStatId((InGameStatId)Convert.ToUInt32(reader.ReadByte())); //byte
            SetStatValue(reader.ReadUInt32());
            SetStatTicks(reader.ReadUInt32());
        }
    }
}
