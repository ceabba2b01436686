internal interface IFriendsListener : IEventListener, IEventHandler3<FriendInviteDeclinedEvent>
{
}
