internal sealed class BackgroundEngine : Svelto.ECS.IEngine
{
}
