/*
 * Describes an entity made of an ActorViewNode and a ChatNode. A single static builder array is
 * shared by every instance.
 */
using Svelto.ECS;

internal sealed class NodeEntityDescriptor2 : EntityDescriptor
{
	private static readonly INodeBuilder[] nodesToBuild;

	public NodeEntityDescriptor2(object[] implementors)
		: base(nodesToBuild, implementors)
	{
	}

	static NodeEntityDescriptor2()
	{
		nodesToBuild = new INodeBuilder[2]
		{
			new NodeBuilder<ActorViewNode>(),
			new NodeBuilder<ChatNode>()
		};
	}
}
