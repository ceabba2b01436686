internal static class ClanHelpers
{
	public static string getEncapsulatingTag()
	{
		return SocialCache.clanInfo != null ? SocialCache.clanInfo.ClanName : string.Empty;
	}
}
