internal interface IClanEventSource : IEventListener, IClanEventHandler
{
}
