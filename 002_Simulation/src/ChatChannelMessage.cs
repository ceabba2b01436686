/// <summary>
/// Chat line that stores a colour key alongside the body and author held by MessageBase. It renders
/// itself as a colour tag, the colourised body, fixed text, the author and closing text, in that
/// order.
/// </summary>
internal sealed class ChatChannelMessage : MessageBase, IChatLine {
    private ChatColourKey _sender;

    public ChatChannelMessage(string body, string author, ChatColourKey sender) : base(body, author) {
        SetSender(sender);
    }
    public ChatColourKey GetResultSource() {
        return _sender;
    }
    private void SetSender(ChatColourKey sender) {
        _sender = sender;
    }
    public override bool IsValid() {
        return false;
    }
    public override string ToString() {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        // One colour key drives both the leading tag and the colouring of the body, so a different
        // sender changes both.
        builder.Append(ChatColours.GetColourTag(GetResultSource()));
        builder.Append(ObfuscatedStrings.GetString(1517071663));
        builder.Append(ChatTextFormatter.Colourise(GetBody(), GetResultSource()));
        builder.Append(ObfuscatedStrings.GetString(1517071646));
        builder.Append(GetAuthor());
        builder.Append(ObfuscatedStrings.GetString(1517071639));
        return builder.ToString();
    }
    internal string GetDisplayName() {
        return GetBody();
    }
}
