internal sealed class SeasonStatsAnswer
{
	public readonly bool IsEmpty;

	public readonly string Label;

	public readonly int Tier;

	public readonly int Rank;

	public readonly int Priority;

	public readonly int Charges;

	public readonly int Cooldown;

	public readonly int Duration;

	public SeasonStatsAnswer()
	{
		IsEmpty = true;
		Label = string.Empty;
	}

	public SeasonStatsAnswer(string clanName, int seasonReward, int userSeasonXp, int seasonMonth, int seasonYear, int userPreviousSeasonXp, int membersPreviousSeasonXp)
	{
		Label = clanName;
		Tier = seasonReward;
		Rank = userSeasonXp;
		Priority = seasonMonth;
		Charges = seasonYear;
		Cooldown = userPreviousSeasonXp;
		Duration = membersPreviousSeasonXp;
	}
}
