using System.IO;

internal sealed class ClockAward : SerializableBase
{
    private int _playerId;
    private float _bonus;
    private CategoryKind _category;

    public ClockAward(int playerId, float bonus)
    {
        _playerId = playerId;
        _bonus = bonus;
    }

    public ClockAward(byte[] data) : base(data)
    {
    }

    public void Set(int playerId, float bonus, CategoryKind category)
    {
        _playerId = playerId;
        _bonus = bonus;
        _category = category;
    }

    public int GetPlayerId()
    {
        return _playerId;
    }

    public float GetBonus()
    {
        return _bonus;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write((byte)_playerId);
                writer.Write(_bonus);
                writer.Write((byte)_category);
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
                _playerId = reader.ReadByte();
                _bonus = reader.ReadSingle();
                _category = (CategoryKind)reader.ReadByte();
            }
        }
    }
}
