using System.Collections.Generic;

internal sealed class MatchStatsCollector : IStatsService
{
    readonly Dictionary<int, Dictionary<InGameStatId, int>> _stats = new Dictionary<int, Dictionary<InGameStatId, int>>();

    public void AddStat(int playerId, InGameStatId statId, int amount)
    {
        Dictionary<InGameStatId, int> playerStats;
        if (!_stats.TryGetValue(playerId, out playerStats))
        {
            playerStats = new Dictionary<InGameStatId, int>();
            _stats.Add(playerId, playerStats);
        }
        int total;
        playerStats.TryGetValue(statId, out total);
        playerStats[statId] = total + amount;
    }
}
