internal interface IPlatoonChangeListener : IEventListener, IEventHandler<string, cuu>
{
}
