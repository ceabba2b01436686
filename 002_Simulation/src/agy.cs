using Svelto.ServiceLayer;

internal interface agy : IServiceRequest, IServiceRequest<string>, IAnswerOnComplete
{
}
