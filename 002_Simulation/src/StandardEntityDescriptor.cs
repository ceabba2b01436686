/*
 * Entity descriptor whose instances all share one static array of ten node builders, which is
 * passed to the base together with each instance's implementors.
 */
using Svelto.ECS;

internal sealed class StandardEntityDescriptor : EntityDescriptor
{
    private static readonly INodeBuilder[] vrh;
        
    public StandardEntityDescriptor(object[] implementors)
        : base(vrh, implementors)
    {
    }
        
    static StandardEntityDescriptor()
    {
        vrh = new INodeBuilder[] { new NodeBuilder<dhn>(), new NodeBuilder<dvt>(), new NodeBuilder<DamageableNode>(), new NodeBuilder<PlayerControlNode>(), new NodeBuilder<TargetNode>(), new NodeBuilder<ChatNode>(), new NodeBuilder<AiTargetNode>(), new NodeBuilder<we>(), new NodeBuilder<ActorViewNode>(), new NodeBuilder<ciy>() };
    }
}
