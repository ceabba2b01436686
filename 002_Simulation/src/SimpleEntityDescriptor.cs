/*
 * Entity descriptor with two node types, actor view and profile. The params keyword lets callers
 * list implementors inline.
 */
using Svelto.ECS;

internal sealed class SimpleEntityDescriptor : EntityDescriptor
{
    private static readonly INodeBuilder[] nodeBuilders;

    public SimpleEntityDescriptor(params object[] implementors) : base(nodeBuilders, implementors)
    {
    }

    static SimpleEntityDescriptor()
    {
        nodeBuilders = new INodeBuilder[]
		{
			new NodeBuilder<ActorViewNode>(),
			new NodeBuilder<ProfileNode>()
		};
    }
}
