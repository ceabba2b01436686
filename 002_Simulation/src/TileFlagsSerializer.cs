/*
 * Keeps a TileFlags entry per slot index and converts the whole set to and from a compact binary
 * form. Serialize writes a one-byte count, then a one-byte index and a 16-bit flag word for each
 * entry. Deserialize reads that layout back into the dictionary. Directions keep only their sign,
 * since each axis has just a positive bit and a negative bit.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class TileFlagsSerializer : SerializableBase
{
    /// <summary>
    /// Keys and the count are written as single bytes, so only indexes 0 to 255 survive the round
    /// trip.
    /// </summary>
    public Dictionary<int, TileFlags> TileFlagsByIndex = new Dictionary<int, TileFlags>();

    public TileFlagsSerializer()
    {
    }

    public TileFlagsSerializer(byte[] data) : base(data)
    {
    }

    public void SetTileFlags(ControlStatePacket packet)
    {
        // Arguments map by position onto the TileFlags constructor. MaxSpeed and MaxTurnRate
        // become DirectionX and DirectionY, and the six booleans fill blocked-left, blocked-right,
        // blocked-back, blocked-front, highlighted and hidden, in that order. Any existing entry
        // for the slot is replaced.
        TileFlagsByIndex[packet.slotIndex] = new TileFlags(
            packet.controlSettings.MaxSpeed,
            packet.controlSettings.MaxTurnRate,
            packet.controlSettings.HasShield,
            packet.controlSettings.HasAmmo,
            packet.controlSettings.IsReloading,
            packet.weaponSettings.Enabled,
            packet.controlSettings.IsScoped,
            packet.controlSettings.IsAiming);
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write((byte)TileFlagsByIndex.Count);
                foreach (KeyValuePair<int, TileFlags> entry in TileFlagsByIndex)
                {
                    writer.Write((byte)entry.Key);
                    writer.Write(PackFlags(entry.Value));
                }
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
                // Entries are added to the existing dictionary without clearing it, so indexes
                // absent from the data keep their earlier flags.
                int count = reader.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    int index = reader.ReadByte();
                    TileFlagsByIndex[index] = UnpackFlags(reader.ReadInt16(), index);
                }
            }
        }
    }

    private short PackFlags(TileFlags flags)
    {
        // Bit layout: 1 left, 2 right, 4 front, 8 back, 16 and 32 for positive and negative X, 64
        // and 128 for positive and negative Y, 256 highlighted, 512 hidden.
        short packed = 0;
        if (flags.IsBlockedLeft)
        {
            packed |= 1;
        }
        if (flags.IsBlockedRight)
        {
            packed |= 2;
        }
        if (flags.IsBlockedFront)
        {
            packed |= 4;
        }
        if (flags.IsBlockedBack)
        {
            packed |= 8;
        }
        // Only the sign is kept: DirectionX 0.4 sets bit 16 and unpacks as 1, -2.5 sets bit 32 and
        // unpacks as -1, and 0 sets neither bit and unpacks as 0.
        if (flags.DirectionX > 0f)
        {
            packed |= 16;
        }
        else if (flags.DirectionX < 0f)
        {
            packed |= 32;
        }
        if (flags.DirectionY > 0f)
        {
            packed |= 64;
        }
        else if (flags.DirectionY < 0f)
        {
            packed |= 128;
        }
        if (flags.IsHighlighted)
        {
            packed |= 256;
        }
        if (flags.IsHidden)
        {
            packed |= 512;
        }
        return packed;
    }

    private TileFlags UnpackFlags(short packed, int index)
    {
        TileFlags flags = new TileFlags();
        if ((packed & 1) != 0)
        {
            flags.IsBlockedLeft = true;
        }
        if ((packed & 2) != 0)
        {
            flags.IsBlockedRight = true;
        }
        if ((packed & 4) != 0)
        {
            flags.IsBlockedFront = true;
        }
        if ((packed & 8) != 0)
        {
            flags.IsBlockedBack = true;
        }
        // If both direction bits are set, positive wins; PackFlags never sets both.
        if ((packed & 16) != 0)
        {
            flags.DirectionX = 1f;
        }
        else if ((packed & 32) != 0)
        {
            flags.DirectionX = -1f;
        }
        if ((packed & 64) != 0)
        {
            flags.DirectionY = 1f;
        }
        else if ((packed & 128) != 0)
        {
            flags.DirectionY = -1f;
        }
        if ((packed & 256) != 0)
        {
            flags.IsHighlighted = true;
        }
        if ((packed & 512) != 0)
        {
            flags.IsHidden = true;
        }
        return flags;
    }

    /// <summary>
    /// A fresh instance has zero directions and every flag false, which UnpackFlags relies on by
    /// setting only the bits that are present.
    /// </summary>
    internal sealed class TileFlags
    {
        public float DirectionX;
        public float DirectionY;
        public bool IsBlockedLeft;
        public bool IsBlockedRight;
        public bool IsBlockedBack;
        public bool IsBlockedFront;
        public bool IsHighlighted;
        public bool IsHidden;

        public TileFlags()
        {
        }

        public TileFlags(float directionX, float directionY, bool isBlockedLeft, bool isBlockedRight, bool isBlockedBack, bool isBlockedFront, bool isHighlighted, bool isHidden)
        {
            DirectionX = directionX;
            DirectionY = directionY;
            IsBlockedLeft = isBlockedLeft;
            IsBlockedRight = isBlockedRight;
            IsBlockedBack = isBlockedBack;
            IsBlockedFront = isBlockedFront;
            IsHighlighted = isHighlighted;
            IsHidden = isHidden;
        }
    }
}
