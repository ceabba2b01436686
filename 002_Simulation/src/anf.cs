using Svelto.ServiceLayer;

internal interface anf : IServiceRequest, IAnswerOnComplete
{
}
