using Svelto.ECS;

sealed class ViewNode : NodeWithID
{
    public ViewComponent thumbnailResultComponent;

    public ViewComponent adda { get { return thumbnailResultComponent; } }
}
