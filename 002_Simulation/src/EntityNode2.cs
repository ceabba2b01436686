using Svelto.ECS;

internal sealed class EntityNode2 : NodeWithID
{
    public IItemReceiver NodeTransform;

    public IItemReceiver NodeState;
}
