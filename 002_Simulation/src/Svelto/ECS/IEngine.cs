namespace Svelto.ECS
{
	public interface IEngine
	{
	}
}
