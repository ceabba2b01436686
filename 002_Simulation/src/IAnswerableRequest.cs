using Svelto.ServiceLayer;

internal interface IAnswerableRequest : IServiceRequest, IAnswerOnComplete<PlayerDataResult>
{
}
