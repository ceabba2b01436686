internal interface IClanDataListener : IEventListener, IEventHandler3<ResultEntry[]>
{
}
