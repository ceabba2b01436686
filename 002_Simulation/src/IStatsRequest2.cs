using Svelto.ServiceLayer;

internal interface IStatsRequest2 : IServiceRequest, IServiceRequest<int>, IAnswerOnComplete<GridPosition>
{
}
