internal enum PartyAlertState
{
	Hidden,
	ReadyForCountdown,
	MembersNotReady,
	MoreInQueue,
	InviteAcceptedNoCountdown,
	InviteAcceptedReadyForCountdown,
	InviteAcceptedMembersNotReady
}
