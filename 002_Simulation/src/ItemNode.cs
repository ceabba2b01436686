/*
 * Entity node exposing a single ItemDataComponent field.
 */
using Svelto.ECS;

internal sealed class ItemNode : NodeWithID 
{
    public ItemDataComponent ItemData;
}
