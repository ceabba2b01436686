using Svelto.ServiceLayer;

internal interface dua : IServiceRequest, IAnswerOnComplete<LeagueResult>
{
}
