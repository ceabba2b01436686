/*
 * Chat message that always refuses display and validation, and renders as a red ANSI code followed
 * by the author text.
 */
using System.Text;

internal sealed class ColouredMessage : MessageBase
{
    public ColouredMessage(string message) : base(message, null)
    {
    }

    public override bool CanDisplay()
    {
        return false;
    }

    public override bool IsValid()
    {
        return false;
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder();
        // The colour code comes first so the terminal colours the text after it.
        builder.Append(ChatColours.GetAnsiCode(ChatColours.AnsiColour.Red));
        builder.Append(GetAuthor());
        return builder.ToString();
    }
}
