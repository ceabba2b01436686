internal sealed class cev
{
    public readonly string ChannelName;
    public readonly ChatColourKey ChannelType;
    public readonly string Password;

    public cev(string channelName, ChatColourKey channelType, string password)
    {
        ChannelName = channelName;
        ChannelType = channelType;
        Password = password;
    }
}
