/// <summary>
/// Broad game modes and the finer mode types. In GameModeType, None is 8, so the default value 0 is
/// Normal.
/// </summary>
public enum GameMode
{
    Building,
    Multiplayer,
    Singleplayer
}

public enum GameModeType
{
    Normal,
    Ranked,
    SuddenDeath,
    Pit,
    TestMode,
    PraticeMode,
    TeamDeathMatch,
    AbsoluteZero,
    None,
    All,
    Tutorial,
    FREE_MODE
}
