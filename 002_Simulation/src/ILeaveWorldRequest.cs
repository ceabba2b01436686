using Svelto.ServiceLayer;

internal interface ILeaveWorldRequest : IServiceRequest, IAnswerOnComplete
{
}
