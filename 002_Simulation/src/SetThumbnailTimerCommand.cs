using Svelto.ServiceLayer;

internal interface SetThumbnailTimerCommand : IServiceRequest, IServiceRequest<SlotHandle>, IAnswerOnComplete
{
}
