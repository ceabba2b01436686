internal static class ClanMembershipStatus
{
	public const MembershipStatus Member = MembershipStatus.Accepted;
}
