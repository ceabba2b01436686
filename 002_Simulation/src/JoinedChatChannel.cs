internal sealed class JoinedChatChannel : ChatChannel
{
	public JoinedChatChannel(string name, ChatColourKey colourKey, string password)
		: base(name, colourKey, password)
	{
	}
}
