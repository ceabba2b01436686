using Svelto.ServiceLayer;

internal interface IRequestMarker5 : IServiceRequest, IAnswerOnComplete<PhotonResult>
{
}
