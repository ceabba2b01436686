internal interface IPlatoonStatusListener : IEventListener, IEventHandler<string, UserClanData>
{
}
