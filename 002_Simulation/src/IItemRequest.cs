using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface IItemRequest : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<ResultEntry[]>
{
    void SetHasRetrieved(bool value);
}
