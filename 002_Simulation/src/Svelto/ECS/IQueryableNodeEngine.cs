namespace Svelto.ECS
{
	public interface IQueryableNodeEngine : IEngine
	{
		IEngineNodeDB nodesDB { set; }
	}
}
