/// <summary>
/// An empty class with no members, state or behaviour.
/// </summary>
internal sealed class DefaultMarker
{
}
