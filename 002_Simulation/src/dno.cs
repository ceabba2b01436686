using Svelto.ServiceLayer;

internal interface dno : IServiceRequest, IServiceRequest<string>, IAnswerOnComplete
{
}
