/*
 * Binary packet listing the hit targets of one weapon together with a target type. Serialize
 * writes a one-byte weapon id, a ushort target count, then per target the cell x, y and z, a
 * ushort vko and a byte of targetType. Deserialize reads the same layout back into a fresh list.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class HardwareTargetPacket : SerializableBase
{
    public int weaponId;
    public List<HitTarget> targets;
    public Simulation.Hardware.Weapons.TargetType targetType;

    public HardwareTargetPacket(byte[] data) : base(data) { }

    public HardwareTargetPacket(int id, List<HitTarget> points, Simulation.Hardware.Weapons.TargetType tType)
    {
        weaponId = id;
        targets = points;
        targetType = tType;
    }

    public HardwareTargetPacket() : base()
    {
    }

    public void Set(int id, List<HitTarget> points, Simulation.Hardware.Weapons.TargetType tType)
    {
        weaponId = id;
        targets = points;
        targetType = tType;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream memStream = new MemoryStream())
        {
            using (BinaryWriter w = new BinaryWriter(memStream))
            {
                // Only the low 8 bits of weaponId are written, so ids above 255 do not come back
                // unchanged; the reader matches with ReadByte.
                w.Write((Byte)weaponId);
                ushort points = (ushort)targets.Count;
                w.Write(points);

                for (int i = 0; i < points; i++)
                {
                    HitTarget p = targets[i];
                    w.Write(p.cell.x);
                    w.Write(p.cell.y);
                    w.Write(p.cell.z);
                    ushort a = (ushort)p.vko;
                    w.Write(a);
                    // The same targetType byte follows every target, so an empty list writes no
                    // type byte at all.
                    w.Write(Convert.ToByte(targetType));
                }
            }
            return memStream.ToArray();
        }
    }

    public override void Deserialize(byte[] data)
    {
        targets = new List<HitTarget>();
        using (MemoryStream memStream = new MemoryStream(data))
        {
            using (BinaryReader r = new BinaryReader(memStream))
            {
                // For two targets the reader consumes 1 + 2 + 2 × 6 = 15 bytes, taking each cell
                // coordinate as one byte.
                weaponId = r.ReadByte();
                ushort bitCount = r.ReadUInt16();
                for (int i = 0; i < bitCount; i++)
                {
                    HitTarget p;
                    p = new HitTarget();
                    // Each target's targetId is filled from the packet's weapon id, since no id is
                    // stored per target.
                    p.targetId = weaponId;
                     p.cell.x = r.ReadByte();
                     p.cell.y = r.ReadByte();
                     p.cell.z = r.ReadByte();
                     ushort ang = r.ReadUInt16();
                    p.vko = ang;
                    // Reassigned for every target, so the field ends up holding the last target's
                    // byte; with zero targets it keeps its previous value.
                    targetType = (Simulation.Hardware.Weapons.TargetType)Convert.ToInt32(r.ReadByte());
                    targets.Add(p);
                }
            }
        }
    }
}
