/// <summary>
/// Shows the current chat channel on a tag label. OnChannelChanged reads the channel from a content
/// key and writes its formatted name and colour to the view given to SetTagView, so SetTagView must
/// be called first.
/// </summary>
internal sealed class ChatChannelTagPresenter
{
    private ChatChannelTagView _tagView;

    internal void SetTagView(ChatChannelTagView view)
    {
        _tagView = view;
    }

    private ChatChannelTagView GetTagView()
    {
        return _tagView;
    }

    public void OnChannelChanged(ContentKey key)
    {
        // Keys of any other kind leave the label as it is. A chat-channel key with no channel
        // blanks the text and uses the None colour.
        if (key.GetKind() == ContentKey.ContentKind.ChatChannel)
        {
            ChatChannel channel = key.GetAsRewardDefinition();
            if (channel != null)
            {
                GetTagView().label.text = FormatChannelName(channel.GetName());
                GetTagView().label.color = ChatColours.GetColour(channel.GetColourKey());
            }
            else
            {
                GetTagView().label.text = string.Empty;
                GetTagView().label.color = ChatColours.GetColour(ChatColourKey.None);
            }
        }
    }

    private string FormatChannelName(string channelName)
    {
        // Puts the name between two fixed strings that are looked up by key.
        return ObfuscatedStrings.GetString(1517073067) + channelName + ObfuscatedStrings.GetString(1517073059);
    }
}
