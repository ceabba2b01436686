using Svelto.ServiceLayer;

internal interface avy : IServiceRequest, IAnswerOnComplete
{
}
