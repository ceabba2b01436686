using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface ICachedLogoRequest : IServiceRequest, ITask, IAnswerOnComplete<ClanLogoAnswer>
{
}
