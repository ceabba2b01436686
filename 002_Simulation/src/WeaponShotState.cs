using Simulation.Hardware.Weapons;
using System;
using System.IO;
using UnityEngine;

internal sealed class WeaponShotState : SerializableBase
{
    public int SlotIndex;
    public Vector3 Position;
    public Vector3 Direction;
    public bool IsAutomatic;
    public bool IsLocked;
    public TargetType TargetKind;
    public float Range;
    public ItemDescriptor Item = new GenericItemDescriptor(ItemCategory.NotAWeapon, ItemSize.NotAWeapon);

    public WeaponShotState() { }

    public WeaponShotState(byte[] rawData)
      : base(rawData)
    {
    }

    public void Configure(int pLevel, ItemDescriptor weaponDesc, Vector3 vel, Vector3 damageNormal, bool pW, bool pA, float dmg, TargetType targetType)
    {
      this.SlotIndex = pLevel;
      this.Item = weaponDesc;
      this.Position = vel;
      this.Direction = damageNormal;
      this.IsLocked = pW;
      this.IsAutomatic = pA;
      this.Range = dmg;
      this.TargetKind = targetType;
    }

    public void Assign(int pLevel, ItemDescriptor weaponDesc, Vector3 vel, Vector3 damageNormal, bool pW, bool pA, float dmg, TargetType targetType)
    {
      this.SlotIndex = pLevel;
      this.Item = weaponDesc;
      this.Position = vel;
      this.Direction = damageNormal;
      this.IsLocked = pW;
      this.IsAutomatic = pA;
      this.Range = dmg;
      this.TargetKind = targetType;
    }

    public override byte[] Serialize()
    {
      using (MemoryStream output = new MemoryStream())
      {
        using (BinaryWriter binaryWriter = new BinaryWriter((Stream) output))
        {
          binaryWriter.Write((byte) this.SlotIndex);
          binaryWriter.Write(FixedPointCodec.Compress(this.Position.x, CompressionPrecision.k180DegreeHalved));
          binaryWriter.Write(FixedPointCodec.Compress(this.Position.y, CompressionPrecision.k180DegreeHalved));
          binaryWriter.Write(FixedPointCodec.Compress(this.Position.z, CompressionPrecision.k180DegreeHalved));
          binaryWriter.Write(FixedPointCodec.Compress(this.Direction.x, CompressionPrecision.k100Percent));
          binaryWriter.Write(FixedPointCodec.Compress(this.Direction.y, CompressionPrecision.k100Percent));
          binaryWriter.Write(FixedPointCodec.Compress(this.Direction.z, CompressionPrecision.k100Percent));
          binaryWriter.Write(this.Range);
          byte num = 0;
          if (this.IsLocked)
            num |= (byte) 1;
          if (this.IsAutomatic)
            num |= (byte) 2;
          output.WriteByte(num);
          binaryWriter.Write((byte) this.TargetKind);
          binaryWriter.Write((int) this.Item.itemCategory);
          binaryWriter.Write((int) this.Item.itemSize);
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
          this.SlotIndex = binaryReader.ReadByte();
          this.Position.x = FixedPointCodec.Decompress(binaryReader.ReadInt16(), CompressionPrecision.k180DegreeHalved);
          this.Position.y = FixedPointCodec.Decompress(binaryReader.ReadInt16(), CompressionPrecision.k180DegreeHalved);
          this.Position.z = FixedPointCodec.Decompress(binaryReader.ReadInt16(), CompressionPrecision.k180DegreeHalved);
          this.Direction.x = FixedPointCodec.Decompress(binaryReader.ReadInt16(), CompressionPrecision.k100Percent);
          this.Direction.y = FixedPointCodec.Decompress(binaryReader.ReadInt16(), CompressionPrecision.k100Percent);
          this.Direction.z = FixedPointCodec.Decompress(binaryReader.ReadInt16(), CompressionPrecision.k100Percent);
          this.Range = binaryReader.ReadSingle();
          byte num = binaryReader.ReadByte();
          this.IsLocked = ((uint) num & 1U) > 0U;
          this.IsAutomatic = ((uint) num >> 1 & 1U) > 0U;
          this.TargetKind = (TargetType) binaryReader.ReadByte();
          this.Item.itemCategory = (ItemCategory) binaryReader.ReadInt32();
          this.Item.itemSize = (ItemSize) binaryReader.ReadInt32();
        }
      }
    }
}
