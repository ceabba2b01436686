using Svelto.ServiceLayer;

internal interface ClanInfoRequest4 : IServiceRequest, IAnswerOnComplete<SquadRoster>
{
	void ClearCache();
}
