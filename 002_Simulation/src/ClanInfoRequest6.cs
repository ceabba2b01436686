using SocialServiceLayer;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface ClanInfoRequest6 : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<ClanInfo>
{
}
