internal interface IClanEventHandler : IEventListener
{
}
