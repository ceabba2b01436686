/// <summary>
/// Empty sealed class with only a default constructor, carrying no state or behaviour.
/// </summary>
internal sealed class PlaceholderContext
{
	public PlaceholderContext()
	{
	}
}
