internal static class ChatTextFormatter
{
	public static string Colourise(string text, ChatColourKey colourKey)
	{
		return ChatColours.GetColourTag(colourKey) + text + "[-]";
	}
}
