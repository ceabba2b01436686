internal sealed class CollisionDamageEngine : Svelto.ECS.IEngine
{
}
