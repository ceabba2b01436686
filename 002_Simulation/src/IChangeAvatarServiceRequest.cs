using Svelto.ServiceLayer;

internal interface IChangeAvatarServiceRequest : IServiceRequest, IAnswerOnComplete
{
}
