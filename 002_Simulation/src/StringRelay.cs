/// <summary>
/// Forwards each confirmed friend message as a friend request.
/// </summary>
internal sealed class StringRelay : FriendsServiceBase
{
	protected override void OnFriendConfirmed(string message)
	{
		this.SendFriendRequest(message);
	}
}
