internal sealed class OverheatEngine : Svelto.ECS.IEngine
{
}
