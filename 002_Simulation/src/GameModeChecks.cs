/// <summary>
/// IsRankedOrDefault accepts All or Ranked; IsPitMode accepts only Pit.
/// </summary>
internal static class GameModeChecks
{
    internal static bool IsRankedOrDefault(GameModeType gameModeType)
    {
        return gameModeType == GameModeType.All || gameModeType == GameModeType.Ranked;
    }

    internal static bool IsPitMode(GameModeType gameModeType)
    {
        return gameModeType == GameModeType.Pit;
    }
}
