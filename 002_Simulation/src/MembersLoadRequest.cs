internal interface MembersLoadRequest : IEventListener, IEventHandler<ClanMemberEntry[], ClanMemberEntry>
{
}
