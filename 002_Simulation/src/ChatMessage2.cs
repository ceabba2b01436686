/*
 * Holds one chat line with a sender and text, and reports the private colour key. By its own
 * checks it is never displayable or valid. ToString builds the full line in this order: a colour
 * tag, a localized prefix formatted into a pattern, the message, the author between two fixed
 * strings, and a closing string.
 */
using System.Text;

internal sealed class ChatMessage2 : MessageBase, IChatLine
{
	public ChatMessage2(string message, string sender) : base(sender, message)
	{
		this.SetMessage(message);
	}

	public override bool CanDisplay()
	{
		return false;
	}

	public override bool IsValid()
	{
		return false;
	}

	public ChatColourKey GetResultSource()
	{
		return ChatColourKey.Private;
	}

	public string GetMessage()
	{
		return this.message;
	}

	internal string GetDisplayText()
	{
		return this.GetBody();
	}

	private void SetMessage(string value)
	{
		this.message = value;
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(ChatColours.GetColourTag(ChatColours.dyx.bbsg));
		object[] args = new object[]
		{
			Localization.Get(ObfuscatedStrings.GetString(1517050863))
		};
		stringBuilder.AppendFormat(ObfuscatedStrings.GetString(1517050879), args);
		stringBuilder.Append(this.GetMessage());
		stringBuilder.Append(ObfuscatedStrings.GetString(1517071646));
		stringBuilder.Append(this.GetAuthor());
		stringBuilder.Append(ObfuscatedStrings.GetString(1517071639));
		stringBuilder.Append(ObfuscatedStrings.GetString(1517085758));
		return stringBuilder.ToString();
	}

	private string message;
}
