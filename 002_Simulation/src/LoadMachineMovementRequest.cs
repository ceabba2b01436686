using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface LoadMachineMovementRequest : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<MachineMovementContext>, IServiceRequest<uint?>
{
}
