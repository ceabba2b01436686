internal sealed class DeathEngine : Svelto.ECS.IEngine
{
}
