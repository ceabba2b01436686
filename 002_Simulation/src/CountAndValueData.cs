/*
 * Holds a count and a float value and converts them to and from bytes: one byte for the count
 * followed by the 4-byte float. Deserialize reads the fields in the same order that Serialize
 * writes them.
 */
using System.IO;

internal sealed class CountAndValueData : SerializableBase
{
    public CountAndValueData(int missionIndex, float InitialMaxEnergy)
    {
        SetCount(missionIndex);
        SetValue(InitialMaxEnergy);
    }

    public CountAndValueData(byte[] rawData)
        : base(rawData)
    {
    }


    public int GetCount()
    {
        return _count;
    }

    private void SetCount(int value)
    {
        _count = value;
    }



    public float GetValue()
    {
        return _value;
    }

    private void SetValue(float value)
    {
        _value = value;
    }



    #region overrides
    public override byte[] Serialize()
    {
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                // The count must fit 0–255; Convert.ToByte throws OverflowException for values
                // such as 300 or -1.
                writer.Write(System.Convert.ToByte(GetCount()));


                writer.Write(GetValue());

                return ms.ToArray();
            }
        }
    }

    public override void Deserialize(byte[] fromBytes)
    {
        using (MemoryStream ms = new MemoryStream(fromBytes))
        {
            using (BinaryReader reader = new BinaryReader(ms))
            {
                // Reads the single count byte back into an int, then the float, matching the write
                // order.
                SetCount(System.Convert.ToInt32(reader.ReadByte()));

                SetValue(reader.ReadSingle());
            }
        }
    }
    #endregion

    private int _count;

    private float _value;
}
