internal interface ISocialEvent : IEventListener, IClanEventHandler
{
}
