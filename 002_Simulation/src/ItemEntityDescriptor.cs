/*
 * Describes one ECS entity type: a single static array of thirteen node builders, shared by every
 * instance, is passed to the base together with the implementor objects given to the constructor.
 */
using Svelto.ECS;

internal sealed class ItemEntityDescriptor : EntityDescriptor
{
	private static readonly INodeBuilder[] nodeBuilders = new INodeBuilder[]
	{
		new NodeBuilder<ActorViewNode>(),
		new NodeBuilder<dhn>(),
		new NodeBuilder<dvt>(),
		new NodeBuilder<WeaponNode6>(),
		new NodeBuilder<PlayerControlNode>(),
		new NodeBuilder<TargetNode>(),
		new NodeBuilder<ChatNode>(),
		new NodeBuilder<VehicleNode4>(),
		new NodeBuilder<AiTargetNode>(),
		new NodeBuilder<aec>(),
		new NodeBuilder<ComponentNode>(),
		new NodeBuilder<TeleportableNode>(),
		new NodeBuilder<ciy>()
	};

	public ItemEntityDescriptor(object[] implementors)
		: base(nodeBuilders, implementors)
	{
	}
}
