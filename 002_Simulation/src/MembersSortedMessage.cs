internal interface MembersSortedMessage : IEventListener, IEventHandler<ClanMemberEntry[], AuthResult>
{
}
