internal sealed class DefaultSceneComponent : SceneComponent
{
}
