using System.Collections.Generic;
using System.IO;

internal sealed class ClockCyclesPerPlayerData : SerializableBase
{
    private Dictionary<int, float> _clockCycles = new Dictionary<int, float>();

    public ClockCyclesPerPlayerData(Dictionary<int, float> clockCycles)
    {
        _clockCycles = clockCycles;
    }

    public ClockCyclesPerPlayerData(byte[] rawData)
        : base(rawData)
    {
    }

    public Dictionary<int, float> GetClockCycles()
    {
        return _clockCycles;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write((byte)_clockCycles.Count);
                foreach (KeyValuePair<int, float> entry in _clockCycles)
                {
                    writer.Write((byte)entry.Key);
                    writer.Write(entry.Value);
                }
                return stream.ToArray();
            }
        }
    }

    public override void Deserialize(byte[] data)
    {
        _clockCycles = new Dictionary<int, float>();
        using (MemoryStream stream = new MemoryStream(data))
        {
            using (BinaryReader reader = new BinaryReader(stream))
            {
                int count = reader.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    int playerId = reader.ReadByte();
                    _clockCycles[playerId] = reader.ReadSingle();
                }
            }
        }
    }
}
