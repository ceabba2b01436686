internal static class ClanMembershipStatus
{
	public const lk Member = lk.Accepted;
}
