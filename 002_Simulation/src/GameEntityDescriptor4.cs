using Svelto.ECS;

internal sealed class GameEntityDescriptor4 : EntityDescriptor
{
    static readonly INodeBuilder[] nodesToBuild;

    public GameEntityDescriptor4(object[] implementors) : base(nodesToBuild, implementors)
    {
    }

    static GameEntityDescriptor4()
    {
        nodesToBuild = new INodeBuilder[] {new NodeBuilder<ActorViewNode>(), new NodeBuilder<ProjectileNode2>(), new NodeBuilder<WeaponNode4>()};
    }
}
