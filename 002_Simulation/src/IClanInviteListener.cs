internal interface IClanInviteListener : IEventListener, IEventHandler<ResultEntry, ResultEntry[]>
{
}
