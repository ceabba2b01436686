using Svelto.ServiceLayer;

internal interface SaveMachineColorsRequestService : IServiceRequest<SaveMachineColorsInfo>, IAnswerOnComplete
{
}
