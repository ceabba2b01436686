internal interface INamedValueListener : IEventListener, IEventHandler3<NamedValue>
{
}
