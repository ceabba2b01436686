using Svelto.ServiceLayer;

internal interface SaveSlotVersionRequest : IServiceRequest, IServiceRequest<SlotReference>, IAnswerOnComplete<uint>
{
}
