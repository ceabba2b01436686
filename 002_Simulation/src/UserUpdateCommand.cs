internal interface UserUpdateCommand : IEventListener, IEventHandler3<FriendInviteDeclinedEvent>
{
}
