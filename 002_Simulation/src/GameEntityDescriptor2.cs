/*
 * Describes a game entity as a fixed set of node types, and hands that set to the base
 * EntityDescriptor together with the components supplied by the caller.
 */
using Svelto.ECS;

internal sealed class GameEntityDescriptor2 : EntityDescriptor
{
    /// <summary>
    /// A static array shared by every instance, with one builder per node type, so editing this
    /// list changes the nodes of every entity built from this descriptor.
    /// </summary>
    private static readonly Svelto.ECS.INodeBuilder[] _nodesToBuild = 
    { 
        new NodeBuilder<ActorViewNode>()
        , new NodeBuilder<CharacterNode>()
        , new NodeBuilder<TargetNode2>()
        , new NodeBuilder<WeaponNode5>()
        , new NodeBuilder<aff>()
        , new NodeBuilder<ComponentNode3>()
        , new NodeBuilder<TurretNode>()
        , new NodeBuilder<ActorNode>()
        , new NodeBuilder<VehicleNode6>()
        , new NodeBuilder<BattleEntityNode>()
        , new NodeBuilder<ShieldEmitterNode>()
        , new NodeBuilder<ShieldNode2>()
        , new NodeBuilder<TargetingNode>()
        , new NodeBuilder<MechanicalNode>()
        , new NodeBuilder<SpawnNode2>()
        , new NodeBuilder<ShieldGeneratorNode>()
        , new NodeBuilder<ChatNode>()
        , new NodeBuilder<VisibilityNode>()
        , new NodeBuilder<LifetimeNode>()
    };

    /// <summary>
    /// Only the component objects vary from call to call.
    /// </summary>
    public GameEntityDescriptor2(object[] componentsToBuild) : base(_nodesToBuild, componentsToBuild)
    {
    }
}
