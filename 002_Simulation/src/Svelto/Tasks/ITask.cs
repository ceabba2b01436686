namespace Svelto.Tasks
{
	public interface ITask : IAbstractTask, Svelto.ServiceLayer.IServiceRequest
	{
	}
}
