using Svelto.ServiceLayer;

internal interface IChatUserNameRequest : IServiceRequest, IServiceRequest<string>, IAnswerOnComplete<ChatUserNameResult>
{
}
