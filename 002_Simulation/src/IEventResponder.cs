internal interface IEventResponder : IEventListener, IEventHandler3<FriendInviteDeclinedEvent>
{
}
