using Svelto.ServiceLayer;

internal interface bvi : IServiceRequest, IAnswerOnComplete
{
}
