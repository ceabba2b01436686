using Svelto.ServiceLayer;

internal interface chu : IServiceRequest, IAnswerOnComplete
{
}
