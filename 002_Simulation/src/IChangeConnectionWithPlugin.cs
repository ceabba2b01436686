using Svelto.ServiceLayer;

internal interface IChangeConnectionWithPlugin : IServiceRequest, IAnswerOnComplete<bool>
{
}
