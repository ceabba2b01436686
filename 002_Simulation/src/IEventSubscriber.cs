internal interface IEventSubscriber : IEventListener, IEventHandler3<NamePair>
{
}
