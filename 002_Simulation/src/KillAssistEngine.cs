internal sealed class KillAssistEngine : Svelto.ECS.IEngine
{
}
