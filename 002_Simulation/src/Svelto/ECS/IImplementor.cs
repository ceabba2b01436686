namespace Svelto.ECS
{
	public interface IImplementor
	{
	}
}
