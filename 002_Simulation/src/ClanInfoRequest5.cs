internal interface ClanInfoRequest5 : Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IServiceRequest<string>, Svelto.ServiceLayer.IAnswerOnComplete<ClanMemberSnapshot>
{
}
