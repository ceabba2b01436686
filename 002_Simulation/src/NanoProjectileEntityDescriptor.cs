using Svelto.ECS;

internal sealed class NanoProjectileEntityDescriptor : EntityDescriptor
{
    static readonly INodeBuilder[] nodesToBuild;

    public NanoProjectileEntityDescriptor(object[] implementors) : base(nodesToBuild, implementors)
    {
    }

    static NanoProjectileEntityDescriptor()
    {
        nodesToBuild = new INodeBuilder[] {new NodeBuilder<ActorViewNode>(), new NodeBuilder<ProjectileNode2>(), new NodeBuilder<WeaponNode4>()};
    }
}
