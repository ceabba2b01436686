using Svelto.ServiceLayer;

internal interface ddb : IServiceRequest, IAnswerOnComplete
{
}
