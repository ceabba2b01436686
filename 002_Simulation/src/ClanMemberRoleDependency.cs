internal class ClanMemberRoleDependency
{
	public readonly string MemberName;

	public readonly ClanRole Role;

	public ClanMemberRoleDependency(string memberName, ClanRole role)
	{
		MemberName = memberName;
		Role = role;
	}
}
