/*
 * Handles the friend-invite-cancelled social event by reading the user name from event parameter 1
 * and dropping that friend from the cached friend list when present. It then broadcasts a declined
 * event carrying the name and a read-only view of the updated list.
 */
using Common;
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

internal sealed class FriendInviteCancelledHandler : SocialEventRequestBase<FriendInviteDeclinedEvent>, IEventListener, IEventHandler3<FriendInviteDeclinedEvent>, IEventResponder
{
	public FriendInviteCancelledHandler()
	{
	}

	public override SocialEventCode GetEventCode()
	{
		return SocialEventCode.FriendInviteCancelled;
	}

	protected override void OnEventReceived(EventData eventData)
	{
		string friendUserName = (string)eventData.Parameters[1];
		// Only the first friend whose name matches is removed, and an unknown name still
		// broadcasts.
		Friend friend = SocialCache.friends.Find((Friend r) => r.Name == friendUserName);
		if (friend != null)
		{
			SocialCache.friends.Remove(friend);
		}
		FriendInviteDeclinedEvent message = new FriendInviteDeclinedEvent(friendUserName, SocialCache.friends.AsReadOnly());
		this.Broadcast(message);
	}
}
