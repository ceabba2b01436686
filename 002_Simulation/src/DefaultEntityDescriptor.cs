/*
 * An entity descriptor that always builds a SpinConfigNode and a VortexNode from whatever
 * implementors it receives.
 */
using Svelto.ECS;

internal sealed class DefaultEntityDescriptor : EntityDescriptor
{
	public DefaultEntityDescriptor(params object[] implementors) : base(DefaultEntityDescriptor.nodesToBuild, implementors)
	{
	}

	/// <summary>
	/// Static, so every instance shares this one builder array.
	/// </summary>
	private static readonly INodeBuilder[] nodesToBuild = new INodeBuilder[]
	{
		new NodeBuilder<SpinConfigNode>(),
		new NodeBuilder<VortexNode>()
	};
}
