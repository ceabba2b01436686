using System.Collections.Generic;

internal sealed class FriendInviteDeclinedEvent
{
	public readonly string PlayerName;

	public readonly IList<Friend> FriendList;

	public FriendInviteDeclinedEvent(string playerName, IList<Friend> friendList)
	{
		PlayerName = playerName;
		FriendList = friendList;
	}
}
