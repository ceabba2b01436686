using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface cvt : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<MachineMovementContext>, IServiceRequest<uint?>
{
}
