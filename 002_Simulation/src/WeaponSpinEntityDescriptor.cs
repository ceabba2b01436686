/*
 * Entity descriptor that builds an ActorViewNode and a ProfileNode2 from the given implementors,
 * sharing one static builder array.
 */
using Svelto.ECS;

internal sealed class WeaponSpinEntityDescriptor : EntityDescriptor
{
    readonly static INodeBuilder[] _nodesToBuild =
    {
        new NodeBuilder<ActorViewNode>(),
        new NodeBuilder<ProfileNode2>()
    };

    public WeaponSpinEntityDescriptor(object[] implementors) : base(_nodesToBuild, implementors)
    { }
}
