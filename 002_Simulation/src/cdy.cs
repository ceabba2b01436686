using Svelto.ServiceLayer;

internal interface cdy : IServiceRequest, IAnswerOnComplete
{
}
