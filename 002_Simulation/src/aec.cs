using Svelto.ECS;

internal sealed class aec : NodeWithID
{
}
