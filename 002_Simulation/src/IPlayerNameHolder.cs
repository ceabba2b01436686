using Svelto.ServiceLayer;

internal interface IPlayerNameHolder : IServiceRequest, IAnswerOnComplete, IServiceRequest<string>
{
}
