internal sealed class UserClanData
{
	public readonly int clanId;

	public readonly LobbyPlayer.PlayerReadyState clanState;

	public UserClanData(int clanId, LobbyPlayer.PlayerReadyState clanState)
	{
		this.clanId = clanId;
		this.clanState = clanState;
	}
}
