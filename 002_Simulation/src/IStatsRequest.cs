using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface IStatsRequest : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<IntTriple>
{
}
