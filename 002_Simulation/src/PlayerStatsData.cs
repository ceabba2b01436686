using System.Collections.Generic;

internal sealed class PlayerStatsData
{
    readonly Dictionary<string, long> _totals;

    public PlayerStatsData(Dictionary<string, long> totals)
    {
        _totals = totals;
    }

    public PlayerStatsData(PlayerStatsData other)
    {
        _totals = new Dictionary<string, long>(other._totals);
    }
}
