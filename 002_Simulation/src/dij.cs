using Svelto.ServiceLayer;

internal interface dij : IServiceRequest, IAnswerOnComplete
{
}
