/*
 * An entity descriptor that builds one BotNameNode per entity. The builder array is created once
 * in the static constructor and shared by every instance.
 */
using Svelto.ECS;

internal sealed class NodeEntityDescriptor : EntityDescriptor
{
    private static readonly INodeBuilder[] nodesToBuild;

    public NodeEntityDescriptor(params object[] networkImplementors)
    : base(nodesToBuild, networkImplementors)
    {
    }

    static NodeEntityDescriptor()
    {
        var nodes    = new INodeBuilder[] { new NodeBuilder<BotNameNode>() };
        nodesToBuild = nodes;
    }
}
