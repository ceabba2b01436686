using Svelto.ServiceLayer;

internal interface arh : IServiceRequest, IServiceRequest<string>, IAnswerOnComplete
{
}
