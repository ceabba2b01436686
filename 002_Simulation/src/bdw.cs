internal sealed class bdw : BaseClientChatMessage
{
	public bdw(string text, bool isOwn, bool isPinned, bool isHidden, string body, bool flagged, string author, ChatColourKey colourKey)
		: base(text, isOwn, isPinned, isHidden, body, flagged, author, colourKey)
	{
	}

	public override bool IsValid()
	{
		return true;
	}
}
