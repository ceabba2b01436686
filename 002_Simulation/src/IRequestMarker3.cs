using Svelto.ServiceLayer;

internal interface IRequestMarker3 : IServiceRequest, IAnswerOnComplete<bool>
{
}
