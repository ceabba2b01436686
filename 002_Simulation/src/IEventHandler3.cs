internal interface IEventHandler3<TData> : IEventListener
{
}
