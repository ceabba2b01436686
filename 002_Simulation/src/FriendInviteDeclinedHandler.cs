/*
 * Handles the friend-invite-declined event by removing the named friend from the cached list and
 * broadcasting the result.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

internal sealed class FriendInviteDeclinedHandler : SocialEventRequestBase<FriendInviteDeclinedEvent>, IEventListener, IEventHandler3<FriendInviteDeclinedEvent>, IFriendsListener
{
	public override SocialEventCode GetEventCode()
	{
		return SocialEventCode.FriendInviteDeclined;
	}

	protected override void OnEventReceived(EventData photonEvent)
	{
		// Parameter key 1 must hold the name as a string.
		string name = (string)((Dictionary<byte, object>)photonEvent.Parameters)[1];
		// Only the first entry with that name is removed. The event is broadcast even when nothing
		// matched, with a read-only view of the cache.
		var friend = SocialCache.friends.Find((r) => r.Name == name);
		if (friend != null)
		{
			SocialCache.friends.Remove(friend);
		}

		FriendInviteDeclinedEvent message = new FriendInviteDeclinedEvent(name, SocialCache.friends.AsReadOnly());
		Broadcast(message);
	}
}
