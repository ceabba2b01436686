namespace Svelto.ECS
{
	public interface INode
	{
	}
}
