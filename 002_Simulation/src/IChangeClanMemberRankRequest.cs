internal interface IChangeClanMemberRankRequest : IClanMemberRoleRequest
{
}
