using Svelto.ECS;

internal sealed class BotNode : NodeWithID
{
}
