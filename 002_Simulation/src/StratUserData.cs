internal sealed class StratUserData
{
	public readonly uint ingameId;
	public readonly byte[] strat;

	public StratUserData(uint ingameId, byte[] strat)
	{
		this.ingameId = ingameId;
		this.strat = strat;
	}
}
