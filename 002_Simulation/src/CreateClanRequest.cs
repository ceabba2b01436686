using SocialServiceLayer;
using Svelto.ServiceLayer;

internal interface CreateClanRequest : IServiceRequest, IServiceRequest<ClanInfo>, IAnswerOnComplete
{
}
