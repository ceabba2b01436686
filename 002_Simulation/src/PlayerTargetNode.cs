using Svelto.ECS;

internal sealed class PlayerTargetNode : NodeWithID
{
    public IPlayerTargetGameObjectComponent playerTargetGameObjectComponent;
}
