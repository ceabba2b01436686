internal sealed partial class LeagueRewardsScreen
{
	public enum EloTrend
	{
		NoChange,
		Small,
		NSmall,
		Big,
		NBig
	}
}
