using Svelto.ServiceLayer;

internal interface apn : IServiceRequest, IAnswerOnComplete
{
}
