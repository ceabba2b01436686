using Svelto.ECS;

internal sealed class RocketProjectileEntityDescriptor : EntityDescriptor
{
    static readonly INodeBuilder[] nodesToBuild;

    public RocketProjectileEntityDescriptor(object[] implementors) : base(nodesToBuild, implementors)
    {
    }

    static RocketProjectileEntityDescriptor()
    {
        nodesToBuild = new INodeBuilder[] {new NodeBuilder<ActorViewNode>(), new NodeBuilder<ProjectileNode2>(), new NodeBuilder<ProjectileNode>(), new NodeBuilder<WeaponNode>()};
    }
}
