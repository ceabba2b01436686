using System;

internal sealed class OverclockerView : IOverclockerView
{
    public event Action<int, uint, OverclockerLevelData> AletteBuildingStatsHasChanged = delegate { };

    public event Action<int, uint, OverclockerLevelData> LevelChanged = delegate { };

    public event Action<int, uint, OverclockerLevelData> ScopeTotalDamageChanged = delegate { };

    public void ShowLevelUp(int playerId, uint level, OverclockerLevelData data)
    {
        LevelChanged(playerId, level, data);
        ScopeTotalDamageChanged(playerId, level, data);
        AletteBuildingStatsHasChanged(playerId, level, data);
    }
}
