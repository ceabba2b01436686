namespace Svelto.Tasks
{
	public interface IAbstractTask
	{
		bool isDone { get; }
	}
}
