/*
 * Base for chat lines that carry a body, an author, a colour key and flags for own, pinned and
 * hidden messages. ToString assembles the full line: colour markup, the coloured body, at most one
 * bracketed tag fetched from the string table, then the message text and author wrapped in colour
 * markup. GetText returns only the coloured body.
 */
using Svelto.DataStructures;
using Svelto.ES.Legacy;
using Svelto.IoC;
using UnityEngine;

internal abstract class ChatMessageBase : MessageBase, IChatLine
{
	public readonly MessageBase.MessageInfo info;

	public readonly bool flagged;

	private ChatColourKey colourKey;

	/// <summary>
	/// Packs the four message fields into a MessageInfo and defers to the other constructor.
	/// </summary>
	protected ChatMessageBase(string text, bool isOwn, bool isPinned, bool isHidden, string body, bool flagged, string author, ChatColourKey colourKey) : this(new MessageBase.MessageInfo(text, isOwn, isPinned, isHidden), body, flagged, author, colourKey)
	{
	}

	protected ChatMessageBase(MessageBase.MessageInfo info, string body, bool flagged, string author, ChatColourKey colourKey) : base(body, author)
	{
		this.info = info;
		this.flagged = flagged;
		this.SetColourKey(colourKey);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ChatColourKey GetResultSource()
	{
		return this.colourKey;
	}

	private void SetColourKey(ChatColourKey a)
	{
		this.colourKey = a;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetText()
	{
		return ChatTextFormatter.Colourise(this.GetBody(), this.GetResultSource());
	}

	public override string ToString()
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		stringBuilder.Append(ChatColours.GetColourTag(this.GetResultSource()));
		stringBuilder.Append(ObfuscatedStrings.GetString(1517071663));
		stringBuilder.Append(ChatTextFormatter.Colourise(this.GetBody(), this.GetResultSource()));
		stringBuilder.Append(ObfuscatedStrings.GetString(1517071646));
		// Only one tag is shown, checked in the order own, hidden, pinned, so an own message that
		// is also pinned gets only the own tag.
		if (this.info.isOwn)
		{
			stringBuilder.Append('[');
			stringBuilder.Append(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517085183)));
			stringBuilder.Append(ObfuscatedStrings.GetString(1517071646));
		}
		else if (this.info.isHidden)
		{
			stringBuilder.Append('[');
			stringBuilder.Append(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517085162)));
			stringBuilder.Append(ObfuscatedStrings.GetString(1517071646));
		}
		else if (this.info.isPinned)
		{
			stringBuilder.Append('[');
			stringBuilder.Append(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517085143)));
			stringBuilder.Append(ObfuscatedStrings.GetString(1517071646));
		}
		// Switches to the colour derived from the key before the text and author are appended.
		stringBuilder.Append(ChatColours.anss(ChatColours.GetColour(this.GetResultSource())));
		System.Text.StringBuilder stringBuilder2 = stringBuilder;
		MessageBase.MessageInfo messageInfo = this.info;
		stringBuilder2.Append(messageInfo.text);
		stringBuilder.Append(ObfuscatedStrings.GetString(1517085122));
		stringBuilder.Append(this.GetAuthor());
		stringBuilder.Append(ObfuscatedStrings.GetString(1517071639));
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Defaults to the body; subclasses can override it to identify the line differently.
	/// </summary>
	internal virtual string GetIdentifier()
	{
		return this.GetBody();
	}
}
