using Svelto.ECS;

internal sealed class ActorViewNode : NodeWithID
{
}
