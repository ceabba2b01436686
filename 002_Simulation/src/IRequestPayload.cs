using Svelto.ServiceLayer;

internal interface IRequestPayload : IServiceRequest, IAnswerOnComplete, IServiceRequest<LoadoutRequestData>
{
}
