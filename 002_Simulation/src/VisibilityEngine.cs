internal sealed class VisibilityEngine : Svelto.ECS.IEngine
{
}
