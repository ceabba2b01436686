internal sealed class SocialPlayerBanStatusResult
{
	public readonly string ClanName;

	public SocialPlayerBanStatusResult(string clanName)
	{
		ClanName = clanName;
	}
}
