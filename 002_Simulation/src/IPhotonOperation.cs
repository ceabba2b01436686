using Svelto.ServiceLayer;

internal interface IPhotonOperation : IServiceRequest, IAnswerOnComplete, IServiceRequest<byte[]>
{
}
