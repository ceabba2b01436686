/// <summary>
/// Wraps a single text string in a value type; it has no localization logic of its own.
/// </summary>
internal struct LocalizedText
{
	public string Text;
	public LocalizedText(string text)
	{
		this.Text = text;
	}
}
