internal enum MemberMenuMode
{
	None,
	LeaderSelf,
	LeaderToLeader,
	LeaderToOfficer,
	LeaderToMember,
	OfficerSelf,
	OfficerToLeader,
	OfficerToOfficer,
	OfficerToMember
}
