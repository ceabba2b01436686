using Svelto.ServiceLayer;

internal interface ael : IServiceRequest, IAnswerOnComplete
{
}
