using Svelto.ServiceLayer;

internal interface AnotherClanRequest : IServiceRequest, IServiceRequest<string>, IAnswerOnComplete<ClanMemberSnapshot>
{
}
