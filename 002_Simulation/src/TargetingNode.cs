using Svelto.ECS;

internal sealed class TargetingNode : NodeWithID
{
    public IActivationDispatcher deactivationComponent;
}
