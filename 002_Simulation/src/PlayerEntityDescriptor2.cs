/*
 * Entity descriptor that builds only a BotNode per entity and passes constructor arguments to the
 * base as external initializers.
 */
using Svelto.ECS;

internal sealed class PlayerEntityDescriptor2: EntityDescriptor
{
	public PlayerEntityDescriptor2(params object[] externalInitializers): base(PlayerEntityDescriptor2.nodeBuilders, externalInitializers)
	{
	}
	static PlayerEntityDescriptor2()
	{
		PlayerEntityDescriptor2.nodeBuilders = new INodeBuilder[]
		{
			new NodeBuilder<BotNode>()
		};
	}
	private static readonly INodeBuilder[] nodeBuilders;
}
