internal interface IPlatoonEventListener : IEventListener, IClanEventHandler
{
}
