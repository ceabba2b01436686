/*
 * Builds chat text from an ANSI reset code followed by the author's name, and always reports
 * itself as neither displayable nor valid.
 */
using System.Text;

internal sealed class AnsiChatText : MessageBase
{
	public AnsiChatText(string author) : base(author, null)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool CanDisplay()
	{
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsValid()
	{
		return false;
	}

	public override string ToString()
	{
		StringBuilder builder = new StringBuilder();

		// The reset comes first so the author's name never inherits a colour left open by earlier
		// output.
		builder.Append(ChatColours.GetAnsiCode(ChatColours.AnsiColour.Reset));
		builder.Append(GetAuthor());

		return builder.ToString();
	}
}
