using Svelto.ECS;

internal sealed class RailProjectileEntityDescriptor : EntityDescriptor
{
    static readonly INodeBuilder[] nodesToBuild;

    public RailProjectileEntityDescriptor(object[] implementors) : base(nodesToBuild, implementors)
    {
    }

    static RailProjectileEntityDescriptor()
    {
        nodesToBuild = new INodeBuilder[] {new NodeBuilder<ActorViewNode>(), new NodeBuilder<ProjectileNode2>(), new NodeBuilder<WeaponNode4>()};
    }
}
