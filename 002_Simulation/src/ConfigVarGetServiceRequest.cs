using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface ConfigVarGetServiceRequest : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<SlotSet>
{
}
