internal interface MemberStatusRequest : IEventListener, IEventHandler3<NameIndexPair>
{
}
