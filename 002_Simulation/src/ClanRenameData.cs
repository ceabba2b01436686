internal sealed class ClanRenameData
{
	public readonly string ClanName;

	public readonly string OldClanName;

	public readonly string NewClanName;

	public ClanRenameData(string clanName, string oldClanName, string newClanName)
	{
		ClanName = clanName;
		OldClanName = oldClanName;
		NewClanName = newClanName;
	}
}
