/*
 * Declares the fixed set of seven node types the ECS framework builds for each actor entity, and
 * passes the caller's component implementors to the base descriptor together with that set.
 */
using Svelto.ECS;

internal sealed class ActorEntityDescriptor : EntityDescriptor
    {
        static readonly INodeBuilder[] _nodesToBuild = new INodeBuilder[]
        {
            new NodeBuilder<ActorViewNode>(),
            new NodeBuilder<ShipNode>(),
            new NodeBuilder<HealthNode>(),
            new NodeBuilder<ProfileNode2>(),
            new NodeBuilder<ArenaPlayerNode>(),
            new NodeBuilder<MinimapNode>(),
            new NodeBuilder<GameplayNode>()
        };

        public ActorEntityDescriptor(object[] componentsImplementor) : base(_nodesToBuild, componentsImplementor)
        {
        }
    }
