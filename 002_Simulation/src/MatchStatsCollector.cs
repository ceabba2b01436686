using System.Collections.Generic;
using Network.Events;
using Svelto.IoC;

internal sealed class MatchStatsCollector : IStatsService
{
    readonly Dictionary<int, Dictionary<InGameStatId, int>> _stats = new Dictionary<int, Dictionary<InGameStatId, int>>();

    [Inject]
    internal NetworkEventDispatcher StatsSender { private get; set; }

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
        int score;
        playerStats.TryGetValue(InGameStatId.Score, out score);
        StatsSender.SendIndexed(NetworkEvent.UpdateGameStats, playerId, new InGameStatEntry(playerId, statId, (uint)playerStats[statId], (uint)score));
    }
}
