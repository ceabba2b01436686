internal static class StringTableAutoEnums
{
	public const string STR_INFORM_SERVER_UNEXPECTED_ERROR = "STR_INFORM_SERVER_UNEXPECTED_ERROR";

	public const string STR_SOCIAL_SEND_INVITE_TITLE = "STR_SOCIAL_SEND_INVITE_TITLE";
}
