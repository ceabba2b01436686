using System.Collections.Generic;
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

internal sealed class FriendStatusEventHandler : SocialEventMessageBase<Friend, IList<Friend>>, IFriendStatusListener
{
	public override SocialEventCode GetSocialEventCode()
	{
		return SocialEventCode.FriendStatusChanged;
	}

	protected override void OnEventReceived(EventData eventData)
	{
		string friendName = (string)eventData.Parameters[(byte)SocialParameterCode.UserName];
		bool isOnline = (bool)eventData.Parameters[(byte)SocialParameterCode.IsOnline];
		Friend friend = SocialCache.friends.Find(f => f.Name == friendName);
		if (friend == null)
		{
			return;
		}
		friend.IsOnline = isOnline;
		RaiseEvent(friend, SocialCache.friends.AsReadOnly());
	}
}
