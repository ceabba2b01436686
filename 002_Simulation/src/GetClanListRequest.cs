using SocialServiceLayer;
using Svelto.ServiceLayer;

internal interface GetClanListRequest : IServiceRequest, IServiceRequest<ClanSearchParams>, IAnswerOnComplete<ClanInfo[]>
{
}
