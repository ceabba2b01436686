using Svelto.ECS.Legacy;

internal interface IVisibilityComponent
{
    bool IsVisible();
    Dispatcher<FaceChangeEvent, int> GetVisibilityChanged();
}
