/*
 * Carries two int-keyed value tables and a checksum in binary form. Serialize writes a one-byte
 * entry count, then for each primary key a key byte, the primary value and the secondary value
 * under the same key, then the checksum; Deserialize reads that layout into fresh dictionaries.
 * Two entries take 1 + 2 × 9 + 4 = 23 bytes.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class WeaponStatsPacket : SerializableBase
{
    private Dictionary<int, uint> _primaryValues;
    private Dictionary<int, uint> _secondaryValues;
    private int _checksum;

    /// <summary>
    /// The arguments come in this order: secondary values first, then primary values.
    /// </summary>
    public WeaponStatsPacket(Dictionary<int, uint> secondaryValues, Dictionary<int, uint> primaryValues, int checksum)
    {
        SetSecondaryValues(secondaryValues);
        SetPrimaryValues(primaryValues);
        SetChecksum(checksum);
    }

    public WeaponStatsPacket(byte[] data) : base (data)
    {
    }

    public Dictionary<int, uint> GetPrimaryValues()
    {
        return _primaryValues;
    }

    private void SetPrimaryValues(Dictionary<int, uint> primaryValues)
    {
        _primaryValues = primaryValues;
    }

    public Dictionary<int, uint> GetSecondaryValues()
    {
        return _secondaryValues;
    }

    private void SetSecondaryValues(Dictionary<int, uint> secondaryValues)
    {
        _secondaryValues = secondaryValues;
    }

    public int GetChecksum()
    {
        return _checksum;
    }

    private void SetChecksum(int checksum)
    {
        _checksum = checksum;
    }

    public override byte[] Serialize()
    { 
        using (MemoryStream memoryStream = new MemoryStream())
        using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
        {
            // The count and each key are cast to byte, which keeps only their low eight bits, so
            // the layout holds at most 255 entries with keys 0 to 255.
            binaryWriter.Write((byte)GetPrimaryValues().Count);
            foreach (KeyValuePair<int, uint> primaryValue in GetPrimaryValues())
            {
                binaryWriter.Write((byte)primaryValue.Key);
                binaryWriter.Write((uint)primaryValue.Value);
                // Every primary key must also be in the secondary table, or the indexer throws
                // KeyNotFoundException; extra secondary keys are not written.
                binaryWriter.Write((uint)GetSecondaryValues()[primaryValue.Key]);
            }

            binaryWriter.Write(GetChecksum());

            return memoryStream.ToArray();
        }
    }

    public override void Deserialize(byte[] data)
    {
        // Existing tables are replaced, never merged, and Add throws if the data repeats a key.
        SetPrimaryValues(new Dictionary<int, uint>());
        SetSecondaryValues(new Dictionary<int, uint>());
        using (MemoryStream memoryStream = new MemoryStream(data))
        using (BinaryReader binaryReader = new BinaryReader(memoryStream))
        {
            int length = binaryReader.ReadByte();
            for (int i = 0; i < length; i++)
            {
                int key = binaryReader.ReadByte();
                uint primaryValue = binaryReader.ReadUInt32();
                uint secondaryValue = binaryReader.ReadUInt32();
                GetPrimaryValues().Add(key, primaryValue);
                GetSecondaryValues().Add(key, secondaryValue);
            }

            SetChecksum(binaryReader.ReadInt32());
        }
    }
}
