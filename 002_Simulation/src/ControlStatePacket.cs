/*
 * Network packet holding a slot index plus control and weapon flags, serialized as three bytes:
 * one byte for the slot, then a little-endian 16-bit flag word from BinaryWriter. PackFlags and
 * UnpackFlags define the bit layout, so they must change together. The float speed and turn rate
 * survive only as their sign and decode to 1, -1 or 0.
 */
using System.IO;

internal sealed class ControlStatePacket : SerializableBase
{
    public int slotIndex;
    public AimState controlSettings;
    public BoolFlag weaponSettings;

    public ControlStatePacket(byte[] data) : base(data)
    {
    }

    public ControlStatePacket(int slotIndex, AimState controlSettings, BoolFlag weaponSettings)
    {
        this.slotIndex = slotIndex;
        this.controlSettings = controlSettings;
        this.weaponSettings = weaponSettings;
    }

    /// <summary>
    /// With this constructor slotIndex keeps its default of 0.
    /// </summary>
    public ControlStatePacket(AimState controlSettings, BoolFlag weaponSettings)
    {
        this.controlSettings = controlSettings;
        this.weaponSettings = weaponSettings;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                // The cast keeps only the low 8 bits. For example, slot 257 is sent as 1, and -1
                // is sent as 255 and read back as 255.
                writer.Write((byte)slotIndex);
                writer.Write(PackFlags());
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
                // Read order must match Serialize: slot byte first, then the 16-bit flag word.
                slotIndex = reader.ReadByte();
                UnpackFlags(reader.ReadInt16());
            }
        }
    }

    private short PackFlags()
    {
        short flags = 0;
        if (controlSettings.HasShield)
        {
            flags |= 1;
        }
        if (controlSettings.HasAmmo)
        {
            flags |= 2;
        }
        if (weaponSettings.Enabled)
        {
            flags |= 4;
        }
        if (controlSettings.IsReloading)
        {
            flags |= 8;
        }
        // Sign-only encoding. MaxSpeed 0.7 sets bit 16 and decodes as 1, -0.2 sets bit 32 and
        // decodes as -1, and 0 sets neither bit and decodes as the default.
        if (controlSettings.MaxSpeed > 0f)
        {
            flags |= 16;
        }
        else if (controlSettings.MaxSpeed < 0f)
        {
            flags |= 32;
        }
        if (controlSettings.MaxTurnRate > 0f)
        {
            flags |= 64;
        }
        else if (controlSettings.MaxTurnRate < 0f)
        {
            flags |= 128;
        }
        if (controlSettings.IsScoped)
        {
            flags |= 256;
        }
        if (controlSettings.IsAiming)
        {
            flags |= 512;
        }
        return flags;
    }

    private void UnpackFlags(short flags)
    {
        // Fresh instances mean any bit not set in the word leaves its default, so nothing from an
        // earlier packet carries over.
        controlSettings = new AimState();
        weaponSettings = new BoolFlag();
        if ((flags & 1) != 0)
        {
            controlSettings.HasShield = true;
        }
        if ((flags & 2) != 0)
        {
            controlSettings.HasAmmo = true;
        }
        if ((flags & 4) != 0)
        {
            weaponSettings.Enabled = true;
        }
        if ((flags & 8) != 0)
        {
            controlSettings.IsReloading = true;
        }
        if ((flags & 16) != 0)
        {
            // If both sign bits were set, bit 16 wins; PackFlags never sets both, because it uses
            // else-if.
            controlSettings.MaxSpeed = 1f;
        }
        else if ((flags & 32) != 0)
        {
            controlSettings.MaxSpeed = -1f;
        }
        if ((flags & 64) != 0)
        {
            controlSettings.MaxTurnRate = 1f;
        }
        else if ((flags & 128) != 0)
        {
            controlSettings.MaxTurnRate = -1f;
        }
        if ((flags & 256) != 0)
        {
            controlSettings.IsScoped = true;
        }
        if ((flags & 512) != 0)
        {
            controlSettings.IsAiming = true;
        }
    }
}
