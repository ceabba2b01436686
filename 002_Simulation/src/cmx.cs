using Svelto.ServiceLayer;

internal interface cmx : IServiceRequest, IServiceRequest<fg>, IAnswerOnComplete
{
}
