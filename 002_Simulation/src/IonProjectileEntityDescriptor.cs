using Svelto.ECS;

internal sealed class IonProjectileEntityDescriptor : EntityDescriptor
{
    static readonly INodeBuilder[] nodesToBuild;

    public IonProjectileEntityDescriptor(object[] implementors) : base(nodesToBuild, implementors)
    {
    }

    static IonProjectileEntityDescriptor()
    {
        nodesToBuild = new INodeBuilder[] {new NodeBuilder<ActorViewNode>(), new NodeBuilder<ProjectileNode2>(), new NodeBuilder<WeaponNode4>()};
    }
}
