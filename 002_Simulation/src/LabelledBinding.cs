/// <summary>
/// Immutable name, detail and chat colour key grouped for display.
/// </summary>
internal struct LabelledBinding
{
	public readonly string Name;

	public readonly ChatColourKey Colour;

	public readonly string Detail;

	public LabelledBinding(string name, ChatColourKey colour, string detail)
	{
		this.Name = name;
		this.Detail = detail;
		this.Colour = colour;
	}
}
