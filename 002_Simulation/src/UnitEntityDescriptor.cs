/*
 * Entity description built from six node builders held in one static array shared by every
 * instance, with the caller's objects passed to the base.
 */
using Svelto.ECS;

internal sealed class UnitEntityDescriptor :
	EntityDescriptor
{
	public UnitEntityDescriptor
    (
		object[]
		customObjects) :
        base(_cachedNodes, customObjects)
	{}

    static readonly INodeBuilder[] _cachedNodes =
    {
        new NodeBuilder<ActorViewNode>(),new NodeBuilder<ActorNode2>(),new NodeBuilder<ComponentNode2>(),
		new NodeBuilder<VehicleComponentsNode>(),new NodeBuilder<MinimapNode>(),new NodeBuilder<ProfileNode2>()
	};
}
