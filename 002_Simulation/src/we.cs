using Svelto.ECS;

internal sealed class we : NodeWithID
{
}
