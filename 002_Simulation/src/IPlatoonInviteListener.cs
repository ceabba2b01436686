internal interface IPlatoonInviteListener : IEventListener, IEventHandler3<NamedPosition>
{
}
