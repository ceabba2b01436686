/// <summary>
/// Entity node exposing a single BlinkEffectView as its renderer.
/// </summary>
internal sealed class RenderNode : Svelto.ECS.NodeWithID
{
    public BlinkEffectView Renderer;
}
