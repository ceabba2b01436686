using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface ProfileRequest : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<ClanLogoAnswer>
{
}
