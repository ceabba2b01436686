using Svelto.ECS;

internal sealed class ActorStateNode : NodeWithID
{
}
