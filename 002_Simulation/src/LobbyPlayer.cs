internal sealed class LobbyPlayer : System.IComparable<LobbyPlayer>
{
    public enum PlayerReadyState
    {
        None,
        NotReady,
        Ready,
        Invited,
        InQueue
    }

    public string playerName;

    public PlayerReadyState readyState;

    public FeatureToggle playerInfo;

    public long playerFlags;

    public LobbyPlayer(string playerName, PlayerReadyState readyState, FeatureToggle playerInfo, long playerFlags)
    {
        this.playerName = playerName;
        this.readyState = readyState;
        this.playerInfo = playerInfo;
        this.playerFlags = playerFlags;
    }

    public string Name
    {
        get { return playerName; }
    }

    public PlayerReadyState ReadyState
    {
        get { return readyState; }
    }

    public FeatureToggle AvatarInfo
    {
        get { return playerInfo; }
        set { playerInfo = value; }
    }

    public int CompareTo(LobbyPlayer other)
    {
        return string.Compare(playerName, other.playerName, System.StringComparison.OrdinalIgnoreCase);
    }
}
