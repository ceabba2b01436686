/*
 * Entity descriptor whose node builder list is shared by every instance. A static constructor
 * builds the twenty builders once, and each instance passes them to the Svelto ECS base together
 * with its own objects. Adding or removing a builder changes which nodes every entity built from
 * this descriptor receives.
 */
using Svelto.ECS;

internal sealed class ExtendedEntityDescriptor : Svelto.ECS.EntityDescriptor
{
	private static readonly Svelto.ECS.INodeBuilder[] nodeBuilders;

	/// <summary>
	/// a holds the objects handed to the base constructor alongside the shared builders.
	/// </summary>
	public ExtendedEntityDescriptor(object[] a)
	 : base(nodeBuilders, a)
	{
	}
	static ExtendedEntityDescriptor()
	{
		ExtendedEntityDescriptor.nodeBuilders = new Svelto.ECS.INodeBuilder[]
		{
			new Svelto.ECS.NodeBuilder<ActorViewNode>(),
			new Svelto.ECS.NodeBuilder<PlayerNode6>(),
			new Svelto.ECS.NodeBuilder<CharacterNode>(),
			new Svelto.ECS.NodeBuilder<ConfigHolder>(),
			new Svelto.ECS.NodeBuilder<VehicleNode6>(),
			new Svelto.ECS.NodeBuilder<WeaponNode5>(),
			new Svelto.ECS.NodeBuilder<EntityNode2>(),
			new Svelto.ECS.NodeBuilder<ComponentNode4>(),
			new Svelto.ECS.NodeBuilder<ActorNode>(),
			new Svelto.ECS.NodeBuilder<ComponentNode3>(),
			new Svelto.ECS.NodeBuilder<ShieldEmitterNode>(),
			new Svelto.ECS.NodeBuilder<ComponentsNode>(),
			new Svelto.ECS.NodeBuilder<ShieldNode2>(),
			new Svelto.ECS.NodeBuilder<TargetingNode>(),
			new Svelto.ECS.NodeBuilder<MechanicalNode>(),
			new Svelto.ECS.NodeBuilder<SpawnNode2>(),
			new Svelto.ECS.NodeBuilder<ShieldGeneratorNode>(),
			new Svelto.ECS.NodeBuilder<ChatNode>(),
			new Svelto.ECS.NodeBuilder<VisibilityNode>(),
			new Svelto.ECS.NodeBuilder<LifetimeNode>()
		};
	}
}
