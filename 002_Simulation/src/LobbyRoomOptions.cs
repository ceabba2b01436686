sealed class LobbyRoomOptions
{
    private string name;
    private bool isPrivate;
    private GameModeType gameMode;
    private bool isReady;

    public string GetName()
    {
        return this.name;
    }

    private void SetName(string value)
    {
        this.name = value;
    }

    public bool GetIsPrivate()
    {
        return this.isPrivate;
    }

    private void SetIsPrivate(bool value)
    {
        this.isPrivate = value;
    }

    public GameModeType GetGameMode()
    {
        return this.gameMode;
    }

    private void SetGameMode(GameModeType value)
    {
        this.gameMode = value;
    }

    public bool GetIsReady()
    {
        return this.isReady;
    }

    private void SetIsReady(bool value)
    {
        this.isReady = value;
    }

    public LobbyRoomOptions(string robotId, bool reload)
    {
        this.SetName(robotId);
        this.SetIsReady(false);
    }

    public LobbyRoomOptions(string robotId, bool reload, GameModeType gameMode)
    {
        this.SetName(robotId);
        this.SetIsPrivate(reload);
        this.SetGameMode(gameMode);
    }
}
