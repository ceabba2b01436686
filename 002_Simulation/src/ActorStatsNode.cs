using Svelto.ECS;

internal sealed class ActorStatsNode : NodeWithID
{
}
