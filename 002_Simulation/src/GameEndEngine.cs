using Svelto.ECS;

internal sealed class GameEndEngine : IEngine
{
	public GameEndEngine(GameEndObserver observer)
	{
	}
}
