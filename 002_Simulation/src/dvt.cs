using Svelto.ECS;

internal sealed class dvt : NodeWithID
{
}
