/// <summary>
/// Empty class with no fields or methods; it carries neither data nor behaviour.
/// </summary>
internal sealed class PlaceholderComponent
{
}
