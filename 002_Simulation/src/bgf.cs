using Svelto.ServiceLayer;

internal interface bgf : IServiceRequest, IServiceRequest<int>, IAnswerOnComplete
{
}
