internal interface IFriendEventListener : IEventListener, IEventHandler3<FriendInviteDeclinedEvent>
{
}
