/*
 * Invite states for friends, plus a bit-flag set of party popup menu entries.
 */
using System;

/// <summary>
/// None is 3, so a zero-initialised status reads as InviteSent, not None.
/// </summary>
public enum FriendInviteStatus : byte
{
	InviteSent,
	InvitePending,
	Accepted,
	None,
	Reject
}

/// <summary>
/// Each item is its own power of two, so entries can be combined. For example, RemoveFromParty |
/// LeaveParty is 6. No member has the value 0.
/// </summary>
[Flags]
public enum PartyPopupMenuItems
{
	CancelPendingInvitation = 1,
	RemoveFromParty = 2,
	LeaveParty = 4,
	ChangeAvatar = 8
}
