/*
 * Lists the nodes the entity framework builds for this entity: the ten node types in the static
 * array, combined with whatever extra implementors the caller passes to the constructor. The array
 * is shared by every descriptor instance.
 */
using Svelto.ECS;

internal sealed class GameEntityDescriptor : EntityDescriptor
{
    static readonly INodeBuilder[] _nodesToBuild = new INodeBuilder[]
    {
        new NodeBuilder<ActorViewNode>(),
        new NodeBuilder<ActorStateNode>(),
        new NodeBuilder<ActorStatsNode>(),
        new NodeBuilder<MachineNode3>(),
        new NodeBuilder<PlayerControlNode>(),
        new NodeBuilder<TargetNode>(),
        new NodeBuilder<ChatNode>(),
        new NodeBuilder<VehicleNode4>(),
        new NodeBuilder<AiTargetNode>(),
        new NodeBuilder<ActorExtrasNode>()
    };

    public GameEntityDescriptor(object[] extraImplementors) : base(_nodesToBuild, extraImplementors)
    {
    }
}
