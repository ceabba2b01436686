using Svelto.ServiceLayer;

internal interface dqp : IServiceRequest, IServiceRequest<akg>, IAnswerOnComplete<SaveMachineResponse>
{
}
