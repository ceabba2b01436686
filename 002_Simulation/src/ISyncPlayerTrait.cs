using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface ISyncPlayerTrait : IServiceRequest, IAnswerOnComplete, IAbstractTask, ITask, IServiceRequest<StateFlag>
{
}
