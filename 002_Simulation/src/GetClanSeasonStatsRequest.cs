using Svelto.ServiceLayer;

internal interface GetClanSeasonStatsRequest : IServiceRequest, IServiceRequest<GetClanSeasonStats>, IAnswerOnComplete<SeasonStatsAnswer>
{
}
