/*
 * Entity descriptor listing the fifteen node types built for a cube entity, each filled from the
 * implementor objects handed to the constructor.
 */
using Svelto.ECS;

internal sealed class CubeEntityDescriptor : EntityDescriptor
{
    private static readonly INodeBuilder[] nodeBuilders;

    public CubeEntityDescriptor(object[] implementors) : base(nodeBuilders, implementors)
    {
    }

    /// <summary>
    /// Runs once before first use, so every descriptor instance shares the same builder array.
    /// </summary>
    static CubeEntityDescriptor()
    {
        nodeBuilders = new INodeBuilder[]
		{
			new NodeBuilder<ActorViewNode>(),
			new NodeBuilder<ShipNode2>(),
			new NodeBuilder<PlayerCoreNode>(),
			new NodeBuilder<MachineStateNode>(),
			new NodeBuilder<EntityNode2>(),
			new NodeBuilder<ComponentNode4>(),
			new NodeBuilder<ActorNode>(),
			new NodeBuilder<ComponentNode3>(),
			new NodeBuilder<VehicleNode6>(),
			new NodeBuilder<CubeNode2>(),
			new NodeBuilder<ShieldNode2>(),
			new NodeBuilder<TargetingNode>(),
			new NodeBuilder<ShieldGeneratorNode>(),
			new NodeBuilder<ChatNode>(),
			new NodeBuilder<VisibilityNode>()
		};
    }
}
