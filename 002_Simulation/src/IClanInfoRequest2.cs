using Svelto.ServiceLayer;

internal interface IClanInfoRequest2 : IServiceRequest, IServiceRequest<string>, IAnswerOnComplete<ClanMemberSnapshot>
{
}
