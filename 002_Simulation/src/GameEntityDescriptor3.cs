/*
 * Entity descriptor that passes twenty node builders, together with the caller's implementor
 * objects, to the EntityDescriptor base.
 */
using Svelto.ECS;

sealed class GameEntityDescriptor3 : EntityDescriptor
{
    /// <summary>
    /// Static and readonly, so every instance shares this one builder array; adding a node type
    /// here changes every entity built from this descriptor.
    /// </summary>
    static readonly INodeBuilder[] _nodesToBuild =
    {
        new NodeBuilder<ActorViewNode>(),
        new NodeBuilder<CharacterNode>(),
        new NodeBuilder<VehicleStatsNode>(),
        new NodeBuilder<WeaponNode5>(),
        new NodeBuilder<ComponentNode3>(),
        new NodeBuilder<PlayerNode3>(),
        new NodeBuilder<ActorNode>(),
        new NodeBuilder<PlayerEntityNode3>(),
        new NodeBuilder<VehicleNode6>(),
        new NodeBuilder<ShieldEmitterNode>(),
        new NodeBuilder<ComponentNode4>(),
        new NodeBuilder<ShieldNode2>(),
        new NodeBuilder<EntityNode2>(),
        new NodeBuilder<TargetingNode>(),
        new NodeBuilder<MechanicalNode>(),
        new NodeBuilder<SpawnNode2>(),
        new NodeBuilder<ShieldGeneratorNode>(),
        new NodeBuilder<ChatNode>(),
        new NodeBuilder<VisibilityNode>(),
        new NodeBuilder<LifetimeNode>()
    };

    public GameEntityDescriptor3(object[] implementors) : base(_nodesToBuild, implementors)
    {
    }
}
