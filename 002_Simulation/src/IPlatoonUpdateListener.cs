internal interface IPlatoonUpdateListener : IEventListener, IEventHandler3<string>
{
}
