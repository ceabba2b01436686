using Svelto.ServiceLayer;

internal interface IStatsRequest3 : IServiceRequest, IServiceRequest<StatsData>, IAnswerOnComplete
{
}
