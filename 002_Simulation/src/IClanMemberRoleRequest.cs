using Svelto.ServiceLayer;

internal interface IClanMemberRoleRequest : IServiceRequest, IAnswerOnComplete<ClanMemberEntry[]>, IServiceRequest<ClanMemberRoleDependency>
{
}
