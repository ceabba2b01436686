internal interface MembersRefreshRequest : IEventListener, IEventHandler<ClanMemberEntry[], ClanMemberEntry>
{
}
