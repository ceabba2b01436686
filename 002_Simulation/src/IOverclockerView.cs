using System;

internal interface IOverclockerView
{
    event Action<int, uint, OverclockerLevelData> AletteBuildingStatsHasChanged;

    event Action<int, uint, OverclockerLevelData> LevelChanged;

    event Action<int, uint, OverclockerLevelData> ScopeTotalDamageChanged;

    void ShowLevelUp(int playerId, uint level, OverclockerLevelData data);
}
