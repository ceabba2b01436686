/*
 * Declares a Svelto.ECS entity descriptor whose entities get an ActorViewNode and a ProfileNode2.
 * The builder array is static and shared, while each instance supplies its own implementors.
 */
using Svelto.ECS;

internal sealed class CombatEntityDescriptor : EntityDescriptor
{
    public CombatEntityDescriptor(object[] implementors) : 
        base(BUILDERS, implementors)
    {
    }

	static CombatEntityDescriptor()
	{
        NodeBuilder<ActorViewNode> builder0 = new NodeBuilder<ActorViewNode>();
        CombatEntityDescriptor.BUILDERS = new INodeBuilder[] { builder0, new NodeBuilder<ProfileNode2>() };
	}


    private static readonly INodeBuilder[] BUILDERS;

}
