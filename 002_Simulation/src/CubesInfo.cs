internal struct CubesInfo
{
	public uint count;

	public Loot.CubeRarity rarity;

	public string name;

	public CubesInfo(uint count, Loot.CubeRarity rarity, string name)
	{
		this.count = count;
		this.rarity = rarity;
		this.name = name;
	}
}
