using Svelto.ServiceLayer;

internal interface IPlayerInfoRequest : IServiceRequest, IAnswerOnComplete<ToggleState>
{
}
