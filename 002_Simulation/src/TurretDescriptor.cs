/*
 * Describes a turret entity. Every instance builds the same four nodes, ActorViewNode,
 * PlayerSetupNode, PlayerNode5 and TurretNode, from the implementors it is given.
 */
using Svelto.ECS;

sealed class TurretDescriptor : EntityDescriptor
{
    static readonly INodeBuilder[] _nodesToBuild;

    public TurretDescriptor(object[] implementors) : base(_nodesToBuild, implementors)
    {
    }

    static TurretDescriptor()
    {
        _nodesToBuild = new INodeBuilder[]
        {
            new NodeBuilder<ActorViewNode>(),
            new NodeBuilder<PlayerSetupNode>(),
            new NodeBuilder<PlayerNode5>(),
            new NodeBuilder<TurretNode>()
        };
    }
}
