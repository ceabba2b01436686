internal sealed class cuu
{
	public readonly InviteResponse afig;

	public readonly LobbyPlayer.PlayerReadyState afih;

	public cuu(InviteResponse afig, LobbyPlayer.PlayerReadyState afih)
	{
		this.afig = afig;
		this.afih = afih;
	}
}
