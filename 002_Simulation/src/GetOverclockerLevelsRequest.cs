using Svelto.DataStructures;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface GetOverclockerLevelsRequest : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<ReadOnlyDictionary<uint, OverclockerLevelData>>
{
}
