internal interface IStatsService
{
	void AddStat(int playerId, InGameStatId statId, int amount);
}
