/// <summary>
/// Empty subtype of ComponentNode5 with no members of its own.
/// </summary>
internal sealed class PlaceholderView : ComponentNode5
{
}
