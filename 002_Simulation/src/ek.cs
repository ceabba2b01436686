using Svelto.ServiceLayer;

internal interface ek : IServiceRequest, IServiceRequest<SequenceNumber>, IAnswerOnComplete
{
}
