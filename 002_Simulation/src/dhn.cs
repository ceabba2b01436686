using Svelto.ECS;

internal sealed class dhn : NodeWithID
{
}
