internal static class StringTableAutoEnums
{
	public static readonly string STR_INFORM_SERVER_UNEXPECTED_ERROR = ObfuscatedStrings.GetString(1517074627);

	public static readonly string STR_SOCIAL_SEND_INVITE_TITLE = ObfuscatedStrings.GetString(1517036215);
}
