internal interface IEventSubscriber3
{
}
