/*
 * Describes a weapon entity as three node types. The builder array is created once in the static
 * constructor and shared by every instance.
 */
using Svelto.ECS;

internal sealed class WeaponEntityDescriptor : EntityDescriptor
{
    static readonly INodeBuilder[] nodesToBuild;

    public WeaponEntityDescriptor(object[] implementors) : base(nodesToBuild, implementors)
    {
    }

    static WeaponEntityDescriptor()
    {
        nodesToBuild = new INodeBuilder[] {new NodeBuilder<ActorViewNode>(), new NodeBuilder<ProjectileNode2>(), new NodeBuilder<WeaponNode4>()};
    }
}
