using SocialServiceLayer;

internal sealed class ClanSearchParams
{
	public readonly string SearchText;

	public readonly int MaxClanSize;

	public readonly int MinClanSize;

	public readonly int PageSize;

	public readonly ClanType[] ClanTypes;

	public ClanSearchParams(string searchText, int maxClanSize, int minClanSize, int pageSize, ClanType[] clanTypes)
	{
		SearchText = searchText;
		MaxClanSize = maxClanSize;
		MinClanSize = minClanSize;
		PageSize = pageSize;
		ClanTypes = clanTypes;
	}
}
