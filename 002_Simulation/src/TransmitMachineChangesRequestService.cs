using Svelto.ServiceLayer;

internal interface TransmitMachineChangesRequestService : IServiceRequest<SubmitMachineChangesInfo>, IAnswerOnComplete<SaveMachineResponse>
{
}
