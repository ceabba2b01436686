/// <summary>
/// Node type with no fields of its own; it adds its type to ComponentNode5 and two more names for
/// ComponentNode5's fields.
/// </summary>
sealed class ShieldNode : ComponentNode5
{
}
