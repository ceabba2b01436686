internal sealed class GameModeSelector
{
    GameModeType _gameMode = GameModeType.Normal;

    public void SetGameMode(GameModeType gameMode)
    {
        _gameMode = gameMode;
    }

    public GameModeType GetGameMode()
    {
        return _gameMode;
    }
}
