namespace Svelto.ECS
{
	public interface IEnginesRoot
	{
		void AddEngine(IEngine engine);
	}
}
