internal interface ClanInviteRequest : Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IServiceRequest<string>, Svelto.ServiceLayer.IAnswerOnComplete<ClanMemberEntry[]>
{
}
