internal sealed class StatsSyncEngine : Svelto.ECS.IEngine
{
}
