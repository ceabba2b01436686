using Svelto.ServiceLayer;

internal interface bba : IServiceRequest, IServiceRequest<int>, IAnswerOnComplete
{
}
