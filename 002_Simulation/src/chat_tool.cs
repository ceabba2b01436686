/// <summary>
/// Declares an ECS node holding a machine component and movement data. It also declares an entity
/// descriptor that builds five node types from the implementors it is given, using one shared
/// static builder array.
/// </summary>
internal sealed class MachineNode2 : Svelto.ECS.NodeWithID {
    public MachineComponent machine;

    public MovementData slot;
}
internal sealed class BasicEntityDescriptor : Svelto.ECS.EntityDescriptor {
    private static readonly Svelto.ECS.INodeBuilder[] _nodesToBuild = new Svelto.ECS.INodeBuilder[]{new Svelto.ECS.NodeBuilder<ActorViewNode>(), new Svelto.ECS.NodeBuilder<VehicleNode3>(), new Svelto.ECS.NodeBuilder<FadeNode>(), new Svelto.ECS.NodeBuilder<MechEntityNode>(), new Svelto.ECS.NodeBuilder<ItemNode>()};
    public BasicEntityDescriptor(object[] implementors) : base(_nodesToBuild, implementors) {
    }
}
