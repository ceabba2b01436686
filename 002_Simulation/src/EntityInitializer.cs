using Svelto.ECS;

internal sealed class EntityInitializer : EntityDescriptor
{
    private static readonly INodeBuilder[] nodesToBuild;

    public EntityInitializer(params object[] implementors)
    : base(nodesToBuild, implementors)
    {
    }

    static EntityInitializer()
    {
        nodesToBuild = new INodeBuilder[] { new NodeBuilder<PlayerNode>() };
    }
}
