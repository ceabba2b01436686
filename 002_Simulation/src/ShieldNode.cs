/// <summary>
/// Node type with no members of its own; it adds only its type to ComponentNode5.
/// </summary>
sealed class ShieldNode : ComponentNode5
{
}
