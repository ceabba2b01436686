using Svelto.ServiceLayer;

internal interface IGetPendingInviteRequest : IServiceRequest, IAnswerOnComplete<NamedPosition>
{
}
