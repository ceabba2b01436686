using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface IItemRequest : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<ResultEntry[]>
{
    void SetHasRetrieved(bool value);
    void __nfbda841a06c7e92cc17f34c9(bool value) { SetHasRetrieved(value); }
}
