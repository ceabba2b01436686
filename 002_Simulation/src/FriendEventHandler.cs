using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

internal sealed class FriendEventHandler : SocialEventRequestBase<FriendInviteDeclinedEvent>, IFriendEventListener
{
	public override SocialEventCode GetEventCode()
	{
		return SocialEventCode.FriendInviteReceived;
	}

	protected override void OnEventReceived(EventData eventData)
	{
		string friendName = (string)eventData.Parameters[(byte)SocialParameterCode.UserName];
		Friend friend = SocialCache.friends.Find(f => f.Name == friendName);
		if (friend == null)
		{
			friend = new Friend(friendName, FriendInviteStatus.InvitePending);
			SocialCache.friends.Add(friend);
		}
		else
		{
			friend.InviteStatus = FriendInviteStatus.InvitePending;
		}
		Broadcast(new FriendInviteDeclinedEvent(friendName, SocialCache.friends.AsReadOnly()));
	}
}
