using Svelto.ECS;

internal sealed class ChaingunProjectileEntityDescriptor : EntityDescriptor
{
    static readonly INodeBuilder[] nodesToBuild;

    public ChaingunProjectileEntityDescriptor(object[] implementors) : base(nodesToBuild, implementors)
    {
    }

    static ChaingunProjectileEntityDescriptor()
    {
        nodesToBuild = new INodeBuilder[] {new NodeBuilder<ActorViewNode>(), new NodeBuilder<ProjectileNode2>(), new NodeBuilder<WeaponNode4>()};
    }
}
