/// <summary>
/// Declares an empty class, visible only within its assembly and not inheritable.
/// </summary>
internal sealed class PlaceholderMarker
{
}
