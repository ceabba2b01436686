/*
 * Describes an entity made of a single LobbyNode filled from the given implementors; the builder
 * array is static and shared.
 */
using Svelto.ECS;

internal sealed class SingleNodeEntityDescriptor : EntityDescriptor
{
    private static readonly INodeBuilder[] _nodesToBuild = new INodeBuilder[] { new NodeBuilder<LobbyNode>() };

    public SingleNodeEntityDescriptor(object[] implementors) : base(_nodesToBuild, implementors)
    {
    }
}
