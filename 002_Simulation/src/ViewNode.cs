/*
 * Node exposing a ViewComponent alongside the ID inherited from NodeWithID.
 */
using Svelto.ECS;

sealed class ViewNode : NodeWithID
{
    public ViewComponent thumbnailResultComponent;
}
