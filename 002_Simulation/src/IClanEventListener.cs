internal interface IClanEventListener : IEventListener, IEventHandler3<bvy>
{
}
