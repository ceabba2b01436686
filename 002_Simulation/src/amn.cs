using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface amn : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<int>
{
}
