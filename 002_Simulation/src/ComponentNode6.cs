using Svelto.ECS;

internal sealed class ComponentNode6 : NodeWithID
{
}
