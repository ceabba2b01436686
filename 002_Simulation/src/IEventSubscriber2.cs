internal interface IEventSubscriber2 : IEventListener, IEventHandler3<FriendInviteDeclinedEvent>
{
}
