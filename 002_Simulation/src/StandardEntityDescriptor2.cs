/// <summary>
/// Entity descriptor built like ExtendedEntityDescriptor: nineteen node builders are made once in a
/// static constructor and shared by every instance, and each instance passes its own objects to the
/// base. Compared with that list, it drops PlayerNode6, ConfigHolder, ComponentsNode and
/// TargetingNode, and adds EmptyOperationRequest, PlayerEntityNode2 and StatsNode.
/// </summary>
internal sealed class StandardEntityDescriptor2 : Svelto.ECS.EntityDescriptor
{
	private static readonly Svelto.ECS.INodeBuilder[] nodeBuilders;

	public StandardEntityDescriptor2(object[] a)
	 : base(nodeBuilders, a)
	{
	}
	static StandardEntityDescriptor2()
	{
		StandardEntityDescriptor2.nodeBuilders = new Svelto.ECS.INodeBuilder[]
		{
			new Svelto.ECS.NodeBuilder<ActorViewNode>(),
			new Svelto.ECS.NodeBuilder<CharacterNode>(),
			new Svelto.ECS.NodeBuilder<EmptyOperationRequest>(),
			new Svelto.ECS.NodeBuilder<VehicleNode6>(),
			new Svelto.ECS.NodeBuilder<WeaponNode5>(),
			new Svelto.ECS.NodeBuilder<EntityNode2>(),
			new Svelto.ECS.NodeBuilder<ComponentNode4>(),
			new Svelto.ECS.NodeBuilder<ActorNode>(),
			new Svelto.ECS.NodeBuilder<ComponentNode3>(),
			new Svelto.ECS.NodeBuilder<ShieldEmitterNode>(),
			new Svelto.ECS.NodeBuilder<PlayerEntityNode2>(),
			new Svelto.ECS.NodeBuilder<StatsNode>(),
			new Svelto.ECS.NodeBuilder<ShieldNode2>(),
			new Svelto.ECS.NodeBuilder<MechanicalNode>(),
			new Svelto.ECS.NodeBuilder<SpawnNode2>(),
			new Svelto.ECS.NodeBuilder<ShieldGeneratorNode>(),
			new Svelto.ECS.NodeBuilder<ChatNode>(),
			new Svelto.ECS.NodeBuilder<VisibilityNode>(),
			new Svelto.ECS.NodeBuilder<LifetimeNode>()
		};
	}
}
