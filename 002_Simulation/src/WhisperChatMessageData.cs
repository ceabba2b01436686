internal sealed class WhisperChatMessageData : dhq
{
	public readonly string Text;

	public readonly string Label;

	private readonly string _channelName;

	private readonly ChatColourKey _colourKey;

	public WhisperChatMessageData(string text, string label, string channelName, ChatColourKey colourKey)
		: base(text)
	{
		Text = text;
		Label = label;
		_channelName = channelName;
		_colourKey = colourKey;
	}

	public string GetChannelName()
	{
		return _channelName;
	}

	public ChatColourKey GetColourKey()
	{
		return _colourKey;
	}
}
