using Svelto.DataStructures;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface CubeInfoRequest : IServiceRequest, ITask, IAnswerOnComplete<ReadOnlyDictionary<CubeTypeID, BuildableItemData>>
{
    void ClearCache()
    {
    }
}
