internal interface TeamComponent : IEventListener, IEventHandler<int, bool>
{
}
