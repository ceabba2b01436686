using Svelto.ECS;

internal sealed class ActorExtrasNode : NodeWithID
{
}
