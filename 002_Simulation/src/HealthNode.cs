using Svelto.ECS;

internal sealed class HealthNode : NodeWithID
{
    public ISupportParentProvider supportParentComponent;
    public IParentProvider regularParentComponent;
    public IDoorComponent doorComponent;
    public IVisibilityComponent visibilityComponent;
    public HealthComponent gameObjectComponent;
}
