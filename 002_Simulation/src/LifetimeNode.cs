using Svelto.ECS;

internal sealed class LifetimeNode : NodeWithID
{
    public IAimComponent Aim;
    public ITriggerComponent Trigger;
    public IMuzzleTransformComponent Muzzle;
    public cbt Accuracy;
    public SpinSettings Spin;
}
