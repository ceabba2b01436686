internal sealed class GetClanSeasonStats
{
	public readonly string UserName;

	public GetClanSeasonStats(string userName)
	{
		UserName = userName;
	}
}
