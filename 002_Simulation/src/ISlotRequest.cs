using Svelto.ServiceLayer;

internal interface ISlotRequest : IServiceRequest, IAnswerOnComplete<SlotInfo>
{
}
