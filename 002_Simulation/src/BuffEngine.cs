internal sealed class BuffEngine : Svelto.ECS.IEngine
{
}
