/// <summary>
/// Holds one chat message for display and renders it as a private-coloured line. The constructor
/// passes message and sender to the base class and keeps the sender with its GM, dev and VIP flags
/// in a MessageInfo, whose text backs DisplayName. ToString opens the private colour tag, adds a
/// localized prefix, then at most one bracketed label, with own taking precedence over hidden and
/// hidden over pinned. It closes the colour and appends the info text and the author from GetAuthor
/// between fixed separators. GetResultSource always answers Private, IsValid always answers true,
/// and FormatBody returns the base body.
/// </summary>
sealed class ChatLine : MessageBase, IChatMessage, IChatLine
{
    private MessageBase.MessageInfo _info;

    public ChatLine(string sender, string message, bool isGM, bool isDev, bool isVip) : base(message, sender)
    {
        _info = new MessageBase.MessageInfo(sender, isGM, isDev, isVip);
    }

    public string DisplayName()
    {
        return _info.text;
    }

    public ChatColourKey GetResultSource()
    {
        return ChatColourKey.Private;
    }

    public override bool IsValid()
    {
        return true;
    }

    public override string ToString()
    {
        var color = ChatColours.ColourType.Private;

        System.Text.StringBuilder str = new System.Text.StringBuilder();
        str.Append(ChatColours.GetExpandedColourTag(color));
        str.Append(ObfuscatedStrings.GetString(1517085795));
        str.Append(Localization.Get(ObfuscatedStrings.GetString(1517085781)));
        str.Append(' ');

        if (_info.isOwn)
        {
            str.Append('[');
            str.Append(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517085183)));
            str.Append(ObfuscatedStrings.GetString(1517071646));
        }
        else if (_info.isHidden)
        {
            str.Append('[');
            str.Append(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517085162)));
            str.Append(ObfuscatedStrings.GetString(1517071646));
        }
        else if (_info.isPinned)
        {
            str.Append('[');
            str.Append(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517085143)));
            str.Append(ObfuscatedStrings.GetString(1517071646));
        }

        str.Append(ChatColours.GetEndColourTag(color));
        str.Append(_info.text);
        str.Append(ObfuscatedStrings.GetString(1517085122));
        str.Append(GetAuthor());
        str.Append(ObfuscatedStrings.GetString(1517071639));
        str.Append(ObfuscatedStrings.GetString(1517085758));

        return str.ToString();
    }

    internal string FormatBody()
    {
        return GetBody();
    }
}
