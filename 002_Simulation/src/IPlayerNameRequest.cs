using Svelto.ServiceLayer;

internal interface IPlayerNameRequest : IServiceRequest, IAnswerOnComplete, IServiceRequest<string>
{
}
