using Svelto.ServiceLayer;

internal interface FriendStatusRequest : IServiceRequest, IServiceRequest<string>, IAnswerOnComplete<FriendListResponse>
{
}
