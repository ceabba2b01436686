using Svelto.ServiceLayer;

internal interface ISlotIdentifierLoader : IServiceRequest, IAnswerOnComplete<uint>, IServiceRequest<SlotHolder>
{
}
