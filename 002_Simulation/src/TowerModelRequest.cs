using Svelto.ServiceLayer;

internal interface TowerModelRequest : IServiceRequest, IAnswerOnComplete<byte[]>
{
}
