using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface GetOverclockerConfigRequest : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<OverclockerConfig>
{
}
