internal interface IEventHandler2 : IEventListener, IClanEventHandler
{
}
