/*
 * Network message holding a block index and an RGBA colour, converted to and from a fixed 20-byte
 * layout.
 */
using System.IO;

internal sealed class PlacementMessage2 : SerializableBase
{
    ColorRgba _data;

    int _index;

    /// <summary>
    /// Builds a message from values to send; the byte-array constructor rebuilds one from received
    /// data.
    /// </summary>
    public PlacementMessage2(ColorRgba data, int index)
    {
        SetData(data);
        SetIndex(index);
    }

    public PlacementMessage2(byte[] bytes)
    {
        Deserialize(bytes);
    }

    public ColorRgba GetData()
    {
        return _data;
    }

    void SetData(ColorRgba data)
    {
        _data = data;
    }

    public int GetIndex()
    {
        return _index;
    }

    void SetIndex(int index)
    {
        _index = index;
    }

    /// <summary>
    /// Layout is a 4-byte index, then four 4-byte floats in the order red, alpha, blue, green;
    /// Deserialize reads the same order, so both methods must change together.
    /// </summary>
    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write(GetIndex());
                writer.Write(GetData().Red);
                writer.Write(GetData().Alpha);
                writer.Write(GetData().Blue);
                writer.Write(GetData().Green);

                return stream.ToArray();
            }
        }
    }

    /// <summary>
    /// An array shorter than 20 bytes makes BinaryReader throw EndOfStreamException; any bytes past
    /// 20 are ignored.
    /// </summary>
    public override void Deserialize(byte[] bytes)
    {
        using (MemoryStream stream = new MemoryStream(bytes))
        {
            using (BinaryReader reader = new BinaryReader(stream))
            {
                SetIndex(reader.ReadInt32());

                ColorRgba color = new ColorRgba();
                color.Red = reader.ReadSingle();
                color.Alpha = reader.ReadSingle();
                color.Blue = reader.ReadSingle();
                color.Green = reader.ReadSingle();

                SetData(color);
            }
        }
    }
}
