using Svelto.ECS;

internal sealed class dmm : EntityDescriptor
{
    static readonly INodeBuilder[] _nodesToBuild;

    public dmm(params object[] implementors) : base(_nodesToBuild, implementors)
    {
    }

    static dmm()
    {
        _nodesToBuild = new INodeBuilder[]
        {
            new NodeBuilder<MachineRigidbodyNode>(),
            new NodeBuilder<MachineStunNode>(),
            new NodeBuilder<MachineEntityNode2>(),
            new NodeBuilder<MachineNode>(),
            new NodeBuilder<cos>(),
            new NodeBuilder<ProfileNode>(),
            new NodeBuilder<PlayerTargetNode>(),
            new NodeBuilder<VehicleNode2>(),
            new NodeBuilder<PlatoonNode>(),
        };
    }
}
