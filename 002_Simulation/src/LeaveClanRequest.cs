using Svelto.ServiceLayer;

internal interface LeaveClanRequest : IServiceRequest, IAnswerOnComplete
{
}
