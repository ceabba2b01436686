internal static class ClanGUIStrings
{
	public static readonly string CLAN_SUCCESSFUL_INVITE_POPUP = "ClanSuccessfulInvitePopup";
}
