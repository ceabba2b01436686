using Svelto.ECS;

internal sealed class ShipEntityDescriptor : EntityDescriptor
{
    static readonly INodeBuilder[] nodesToBuild;

    public ShipEntityDescriptor(object[] implementors) : base(nodesToBuild, implementors)
    {
    }

    static ShipEntityDescriptor()
    {
        nodesToBuild = new INodeBuilder[] {new NodeBuilder<ActorViewNode>(), new NodeBuilder<ProjectileNode2>(), new NodeBuilder<WeaponNode4>()};
    }
}
