internal sealed class LoadoutRequestData
{
    public readonly string memberName;
    public readonly LobbyPlayer.PlayerReadyState role;

    public LoadoutRequestData(string memberName, LobbyPlayer.PlayerReadyState role)
    {
        this.memberName = memberName;
        this.role = role;
    }
}
