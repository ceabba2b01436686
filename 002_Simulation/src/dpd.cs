internal sealed class dpd
{
    public readonly string ChannelName;
    public readonly ChatColourKey ChannelType;
    public readonly string Text;

    public dpd(string channelName, ChatColourKey channelType, string text)
    {
        ChannelName = channelName;
        ChannelType = channelType;
        Text = text;
    }
}
