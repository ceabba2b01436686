using Svelto.ECS;

internal sealed class FadeNode : NodeWithID
{
    public FadeState fadeState;
}
