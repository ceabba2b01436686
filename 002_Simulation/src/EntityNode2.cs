using Svelto.ECS;

internal sealed class EntityNode2 : NodeWithID
{
}
