using Svelto.ServiceLayer;

internal interface IRequestMarker4 : IServiceRequest, IAnswerOnComplete<bool>, IServiceRequest<SlotIndex>
{
}
