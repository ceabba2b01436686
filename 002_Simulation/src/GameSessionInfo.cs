/// <summary>
/// Holds the map name, privacy flag, game mode and spectator permission of one game session. The
/// constructor stores its four arguments through private setters, so afterwards callers can only
/// read them through the getters. No argument is validated, so a null map name is kept as given.
/// Each getter returns its stored field directly, without computing anything.
/// </summary>
internal sealed class GameSessionInfo
{
    private string _mapName;
    private bool _isPrivate;
    private GameModeType _gameMode;
    private bool _isCompetitive;
    private bool _allowSpectators;

    public GameSessionInfo(string mapName, bool isPrivate, GameModeType gameMode, bool allowSpectators)
    {
        SetMapName(mapName);
        SetIsPrivate(isPrivate);
        SetGameMode(gameMode);
        SetAllowSpectators(allowSpectators);
    }

    public string GetMapName()
    {
        return _mapName;
    }

    private void SetMapName(string mapName)
    {
        _mapName = mapName;
    }

    public bool GetIsPrivate()
    {
        return _isPrivate;
    }

    private void SetIsPrivate(bool isPrivate)
    {
        _isPrivate = isPrivate;
    }

    public GameModeType GetGameMode()
    {
        return _gameMode;
    }

    private void SetGameMode(GameModeType gameMode)
    {
        _gameMode = gameMode;
    }

    public bool GetIsCompetitive()
    {
        return _isCompetitive;
    }

    private void SetIsCompetitive(bool isCompetitive)
    {
        _isCompetitive = isCompetitive;
    }

    public bool GetAllowSpectators()
    {
        return _allowSpectators;
    }

    private void SetAllowSpectators(bool allowSpectators)
    {
        _allowSpectators = allowSpectators;
    }
}
