/// <summary>
/// Holds a game mode and a ready flag. SetModeAndReady is their only public setter, and it sets the
/// mode and marks ready together; readiness is never cleared.
/// </summary>
sealed class GameModeState
{
    GameModeType _gameMode;
    bool _isReady;

    public GameModeType GetGameMode()
    {
        return _gameMode;
    }

    void SetGameMode(GameModeType gameMode)
    {
        _gameMode = gameMode;
    }

    public bool IsReady()
    {
        return _isReady;
    }

    void SetReady(bool isReady)
    {
        _isReady = isReady;
    }

    public void SetModeAndReady(GameModeType gameMode)
    {
        SetGameMode(gameMode);
        SetReady(true);
    }
}
