using Svelto.ServiceLayer;

internal interface xt : IServiceRequest, IServiceRequest<int>, IAnswerOnComplete
{
}
