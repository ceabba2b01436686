using Svelto.DataStructures;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface CubeInfoRequest : IServiceRequest, ITask, IAnswerOnComplete<ReadOnlyDictionary<CubeTypeID, BuildableItemData>>
{
    void __n4a6f95820b040565d24b6cb8()
    {
    }
}
