using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface ITaskCompletion : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<SpawnSnapshot>
{
}
