internal sealed class ChangeClanMemberRankDependency : ClanMemberRoleDependency
{
	public ChangeClanMemberRankDependency(string memberName, ClanRole role)
		: base(memberName, role)
	{
	}
}
