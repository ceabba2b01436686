public enum MembershipStatus
{
	Invited,
	Accepted
}
