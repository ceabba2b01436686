/// <summary>
/// Type with no members; an instance carries only its type.
/// </summary>
internal sealed class EmptyComponent
{
}
