using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface GetTotalPlayerStatsRequest : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<PlayerStatsData>
{
}
