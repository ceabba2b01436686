namespace Svelto.Tasks
{
	public interface ITask : IAbstractTask
	{
		void Execute();
	}
}
