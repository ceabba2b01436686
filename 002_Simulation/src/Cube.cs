using Loot;

internal sealed class Cube
{
    private readonly uint _id;
    private readonly uint _value;
    private readonly CubeRarity _rarity;

    public Cube(uint id, uint value, CubeRarity rarity)
    {
        _id = id;
        _value = value;
        _rarity = rarity;
    }

    public uint getID()
    {
        return _id;
    }

    public uint getMin()
    {
        return _value;
    }

    public CubeRarity getRarity()
    {
        return _rarity;
    }
}
