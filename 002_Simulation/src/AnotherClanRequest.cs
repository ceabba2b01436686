using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface AnotherClanRequest : IServiceRequest, IServiceRequest<string>, IAnswerOnComplete<ClanMemberSnapshot>, ITask
{
}
