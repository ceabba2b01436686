internal sealed class RespawnEngine : Svelto.ECS.IEngine
{
}
